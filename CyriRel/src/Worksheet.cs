/*
 * Wraps a FarPoint Spread grid in a Windows Forms window and connects that one grid to three
 * helpers: a BlockA.SpreadHead, a WorksheetIOHelper and a data access layer over the grid's first
 * sheet. The constructor builds the form's controls through InitializeComponent and sizes the
 * sheet to the row and column counts the caller passes. It then hands the same grid and sheet
 * objects to each helper, so all of them read and write the same cells. The many MenuItem fields
 * hold the form's main-menu and context-menu entries. Dispose releases the components container
 * before the base form is disposed.
 */
using System.ComponentModel;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using BlockA;

namespace CyriRel
{
    public partial class Worksheet : System.Windows.Forms.Form
    {
        /// <summary>
        /// Menu bar for the form; the MenuItem fields that follow are entries for this menu and for
        /// contextMenu1, and are known only by their field names here.
        /// </summary>
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuFile;
        private System.Windows.Forms.MenuItem menuClose;
        private System.Windows.Forms.MenuItem menuCopy;
        private System.Windows.Forms.MenuItem menuPaste;
        private System.Windows.Forms.MenuItem menuCut;
        private System.Windows.Forms.MenuItem menuSaveAs;
        /// <summary>
        /// A ContextMenu is shown on demand, for example on a right click, rather than sitting in
        /// the form's menu bar the way mainMenu1 does.
        /// </summary>
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuHeaderName;
        private System.Windows.Forms.MenuItem menuImportExcel;
        private System.Windows.Forms.MenuItem menuExportExcel;
        private System.Windows.Forms.MenuItem menuSave;
        private System.Windows.Forms.MenuItem menuPrint;
        private System.Windows.Forms.MenuItem menuPrintPreview;
        private System.Windows.Forms.MenuItem menuOtherFiles;
        private System.Windows.Forms.MenuItem menuEdit;
        private System.Windows.Forms.MenuItem menuGraph;
        private System.Windows.Forms.MenuItem menuHistogram;
        private System.Windows.Forms.MenuItem menuBoxPlot;

        /// <summary>
        /// Most entries from here on come in FULL and WND pairs that share the same trailing name,
        /// so a change to one option often has a twin to mirror. The UCL WND nonparametric field is
        /// spelled menuUCL_WND_Non_Parametric, with one more underscore than its FULL twin, which
        /// matters when searching by name.
        /// </summary>
        private System.Windows.Forms.MenuItem menuSS_FULL_Raw_Statistics;
        private System.Windows.Forms.MenuItem menuSS_FULL_Log_Transformed;
        private System.Windows.Forms.MenuItem menuSS_WND_Raw_Statistics;
        private System.Windows.Forms.MenuItem menuSS_WND_Log_Transformed;
        private System.Windows.Forms.MenuItem menuGOF_FULL_Normal;
        private System.Windows.Forms.MenuItem menuGOF_FULL_Gamma;
        private System.Windows.Forms.MenuItem menuGOF_FULL_Lognormal;
        private System.Windows.Forms.MenuItem menuGOF_WND_Normal;
        private System.Windows.Forms.MenuItem menuGOF_WND_Gamma;
        private System.Windows.Forms.MenuItem menuGOF_WND_Lognormal;
        private System.Windows.Forms.MenuItem menuBS_FULL_Normal;
        private System.Windows.Forms.MenuItem menuBS_FULL_Gamma;
        private System.Windows.Forms.MenuItem menuBS_FULL_Lognormal;
        private System.Windows.Forms.MenuItem menuBS_FULL_NonParametric;
        private System.Windows.Forms.MenuItem menuBS_FULL_All;
        private System.Windows.Forms.MenuItem menuBS_WND_Normal;
        private System.Windows.Forms.MenuItem menuBS_WND_Gamma;
        private System.Windows.Forms.MenuItem menuBS_WND_Lognormal;
        private System.Windows.Forms.MenuItem menuBS_WND_NonParametric;
        private System.Windows.Forms.MenuItem menuBS_WND_All;
        private System.Windows.Forms.MenuItem menuUCL_FULL_Normal;
        private System.Windows.Forms.MenuItem menuUCL_FULL_Gamma;
        private System.Windows.Forms.MenuItem menuUCL_FULL_Lognormal;
        private System.Windows.Forms.MenuItem menuUCL_FULL_NonParametric;
        private System.Windows.Forms.MenuItem menuUCL_FULL_All;
        private System.Windows.Forms.MenuItem menuUCL_WND_Normal;
        private System.Windows.Forms.MenuItem menuUCL_WND_Gamma;
        private System.Windows.Forms.MenuItem menuUCL_WND_Lognormal;
        private System.Windows.Forms.MenuItem menuUCL_WND_Non_Parametric;
        private System.Windows.Forms.MenuItem menuUCL_WND_All;
        /// <summary>
        /// These WND goodness-of-fit entries have no FULL twins, and their names nest one level
        /// deeper, as in the ROS, DL2, NROS and GROS groups below.
        /// </summary>
        private System.Windows.Forms.MenuItem menuGOF_WND_NND;
        private System.Windows.Forms.MenuItem menuGOF_WND_ROS;
        private System.Windows.Forms.MenuItem menuGOF_WND_ROS_Normal;
        private System.Windows.Forms.MenuItem menuGOF_WND_ROS_Gamma;
        /// <summary>
        /// Shorter names such as menuUCL, menuUCL_FULL and menuUCL_WND share their prefix with the
        /// longer entry names above.
        /// </summary>
        private System.Windows.Forms.MenuItem menuUCL;
        private System.Windows.Forms.MenuItem menuUCL_FULL;
        private System.Windows.Forms.MenuItem menuUCL_WND;
        private System.Windows.Forms.MenuItem menuBS;
        private System.Windows.Forms.MenuItem menuBS_FULL;
        private System.Windows.Forms.MenuItem menuBS_WND;
        private System.Windows.Forms.MenuItem menuSS;
        private System.Windows.Forms.MenuItem menuSS_Full;
        private System.Windows.Forms.MenuItem menuSS_WND;
        private System.Windows.Forms.MenuItem menuOT;
        private System.Windows.Forms.MenuItem menuGOF;
        private System.Windows.Forms.MenuItem menuGOF_FULL;
        private System.Windows.Forms.MenuItem menuGOF_WND;
        private System.Windows.Forms.MenuItem menuGOF_WND_DL2;
        private System.Windows.Forms.MenuItem menuGOF_WND_DL2_Normal;
        private System.Windows.Forms.MenuItem menuGOF_WND_DL2_Gamma;
        private System.Windows.Forms.MenuItem menuGOF_WND_DL2_Lognormal;
        private System.Windows.Forms.MenuItem menuGOF_WND_ROS_Lognormal;
        private System.Windows.Forms.MenuItem menuSavebar;
        private System.Windows.Forms.MenuItem menuPrintBar;
        private System.Windows.Forms.MenuItem menuOT_Compute;
        private System.Windows.Forms.MenuItem menuMultiQQ;
        private System.Windows.Forms.MenuItem menuMQQ_FULL;
        private System.Windows.Forms.MenuItem menuMQQ_WND;
        private System.Windows.Forms.MenuItem menuGOF_WND_Normal_ROS;
        private System.Windows.Forms.MenuItem menuGOF_WND_NROS_Normal;
        private System.Windows.Forms.MenuItem menuGOF_WND_NROS_Gamma;
        private System.Windows.Forms.MenuItem menuGOF_WND_NROS_Lognormal;
        private System.Windows.Forms.MenuItem menuGOF_WND_Gamma_ROS;
        private System.Windows.Forms.MenuItem menuGOF_WND_GROS_Normal;
        private System.Windows.Forms.MenuItem menuGOF_WND_GROS_Gamma;
        private System.Windows.Forms.MenuItem menuGOF_WND_GROS_Lognormal;


        /// <summary>
        /// The ROS entries carry no FULL or WND tag, unlike the goodness-of-fit ROS entries
        /// declared earlier.
        /// </summary>
        private System.Windows.Forms.MenuItem menuROS;
        private System.Windows.Forms.MenuItem menuROS_Normal;
        private System.Windows.Forms.MenuItem menuROS_Gamma;
        private System.Windows.Forms.MenuItem menuROS_Lognormal;
        private System.Windows.Forms.MenuItem menuOT_WND;
        private System.Windows.Forms.MenuItem menuOT_WND_ExcludeNDs;
        private System.Windows.Forms.MenuItem menuOT_WND_DL2;
        private System.Windows.Forms.MenuItem menuOT_Full;

        /// <summary>
        /// Hypothesis-test entries split by SS and TS, each with FULL and WND forms; the FULL side
        /// has T_Test entries with no WND counterpart.
        /// </summary>
        private System.Windows.Forms.MenuItem menuHT;
        private System.Windows.Forms.MenuItem menuHT_SS;
        private System.Windows.Forms.MenuItem menuHT_TS;
        private System.Windows.Forms.MenuItem menuHT_TS_Full_Parametric;
        private System.Windows.Forms.MenuItem menuHT_TS_WND;
        private System.Windows.Forms.MenuItem menuHT_TS_WND_WMW;
        private System.Windows.Forms.MenuItem menuHT_TS_WND_Gehan;
        private System.Windows.Forms.MenuItem menuG_BoxPlot_Full;
        private System.Windows.Forms.MenuItem menuG_BoxPlot_WND;
        private System.Windows.Forms.MenuItem menuGOF_FULL_GOF_Stats;
        private System.Windows.Forms.MenuItem menuGOF_WND_GOF_Stats;


        private System.Windows.Forms.MenuItem menuHT_SS_Full;
        private System.Windows.Forms.MenuItem menuHT_SS_Full_T_Test;
        private System.Windows.Forms.MenuItem menuHT_SS_Full_Sign;
        private System.Windows.Forms.MenuItem menuHT_SS_WND;
        private System.Windows.Forms.MenuItem menuHT_TS_Full;
        private System.Windows.Forms.MenuItem menuHT_TS_Full_T_Test;
        private System.Windows.Forms.MenuItem menuHT_TS_Full_WMW;
        private System.Windows.Forms.MenuItem menuHT_SS_FULL_Proportion;
        private System.Windows.Forms.MenuItem menuHT_TS_FULL_Slippage;
        private System.Windows.Forms.MenuItem menuHT_TS_FULL_Quantile;
        private System.Windows.Forms.MenuItem menuHT_SS_WND_Sign_Test;
        private System.Windows.Forms.MenuItem menuHT_SS_WND_Proportion;
        private System.Windows.Forms.MenuItem menuHT_TS_WND_Slippage;
        private System.Windows.Forms.MenuItem menuHT_TS_WND_Quantile;
        private System.Windows.Forms.MenuItem menuHT_SS_WND_Percentile;
        private System.Windows.Forms.MenuItem menuHT_SS_FULL_Percentile;
        private System.Windows.Forms.MenuItem menuHT_SS_FULL_WSR;
        private System.Windows.Forms.MenuItem menuHT_SS_WND_WSR;
        private System.Windows.Forms.MenuItem menuSS_Raw_Statistics;
        private System.Windows.Forms.MenuItem menuSS_Log_Transformed;

        private System.Windows.Forms.MenuItem menuG_BoxPlot_NoNDs;

        private System.Windows.Forms.MenuItem menuG_MultiQQ_NoNDs;
        /// <summary>
        /// Declared as the IDataAccessLayer interface, but the constructor always creates a
        /// BlockA.DataAccessLayer for it. It stays null until the constructor's final statement
        /// runs.
        /// </summary>
        private IDataAccessLayer dal;

        /// <summary>
        /// Created by VarValTable.CreateInstance() in the field initializer, which runs before the
        /// constructor body and before InitializeComponent.
        /// </summary>
        private VarValTable varValTable = VarValTable.CreateInstance();

        private System.Windows.Forms.MenuItem menuOT_Test;

        /// <summary>
        /// A third set of goodness-of-fit, test, BS and UCL entries whose names carry neither FULL
        /// nor WND.
        /// </summary>
        private System.Windows.Forms.MenuItem menuGOF_Normal;
        private System.Windows.Forms.MenuItem menuGOF_Gamma;
        private System.Windows.Forms.MenuItem menuGOF_Lognormal;
        private System.Windows.Forms.MenuItem menuGOF_Stats;

        private System.Windows.Forms.MenuItem menuHT_SS_T_Test;
        private System.Windows.Forms.MenuItem menuHT_SS_Proportion;
        private System.Windows.Forms.MenuItem menuHT_SS_Sign;
        private System.Windows.Forms.MenuItem menuHT_SS_WSR;
        private System.Windows.Forms.MenuItem menuHT_TS_T_Test;
        private System.Windows.Forms.MenuItem menuHT_TS_WMW;
        private System.Windows.Forms.MenuItem menuHT_TS_Slippage;
        private System.Windows.Forms.MenuItem menuHT_TS_Quantile;

        private System.Windows.Forms.MenuItem menuBS_Normal;
        private System.Windows.Forms.MenuItem menuBS_Gamma;
        private System.Windows.Forms.MenuItem menuBS_Lognormal;
        private System.Windows.Forms.MenuItem menuBS_NonParametric;
        private System.Windows.Forms.MenuItem menuBS_All;

        private System.Windows.Forms.MenuItem menuUCL_Normal;
        private System.Windows.Forms.MenuItem menuUCL_Gamma;
        private System.Windows.Forms.MenuItem menuUCL_Lognormal;
        private System.Windows.Forms.MenuItem menuUCL_NonParametric;
        private System.Windows.Forms.MenuItem menuUCL_All;

        /// <summary>
        /// Built in its field initializer, so it already exists before the constructor body runs.
        /// </summary>
        private StatsLibOutputFormatter statsLibOutputF = new StatsLibOutputFormatter();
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
        private System.Windows.Forms.MenuItem menuANOVA;
        private System.Windows.Forms.MenuItem menuTrendTests;
        private System.Windows.Forms.MenuItem menuRegression;
        private System.Windows.Forms.MenuItem menuMannKendall;
        private System.Windows.Forms.MenuItem menuTheilSen;
        private System.Windows.Forms.MenuItem menuTimeSeries;
        private System.Windows.Forms.MenuItem menuANOVA_Classical;
        private System.Windows.Forms.MenuItem menuANOVA_Nonparametric;
        private System.Windows.Forms.MenuItem menuTrendTestTimeSeriesDataOnly;
        private System.Windows.Forms.MenuItem menuTrendTestTimeSeriesEventAndData;
        /// <summary>
        /// Starts as null; Dispose checks for null before using it, so the form can be disposed
        /// even if nothing ever assigns a container.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Copied from the constructor argument after the sheet has been sized.
        /// </summary>
        private string productName;
        private BlockA.SpreadHead wh = new BlockA.SpreadHead();
        /// <summary>
        /// Gets the same grid and sheet objects in the constructor, but unlike the SpreadHead it
        /// has no Initialize call made on it there.
        /// </summary>
        private BlockA.WorksheetIOHelper wioh = new BlockA.WorksheetIOHelper();

        /// <summary>
        /// The grid control; it has no initializer, so it holds a value only after
        /// InitializeComponent runs.
        /// </summary>
        private FarPoint.Win.Spread.FpSpread fpSpread1;

        /// <summary>
        /// The SheetView that the constructor resizes and passes to both helpers.
        /// </summary>
        private FarPoint.Win.Spread.SheetView fpSpread1_Sheet1;

        /// <summary>
        /// The two size arguments are used as given to set the initial sheet dimensions. For
        /// example, Worksheet(name, 100, 26) opens a sheet with 100 rows and 26 columns.
        /// </summary>
        public Worksheet( string productName, int DEFAULT_ROW_SIZE, int DEFAULT_COLUMN_SIZE )
        {
            // Must come first. The grid and sheet fields have no initializers, so any later line
            // that touches them before this call would throw a NullReferenceException.
            InitializeComponent();

            // Sets the size after InitializeComponent, so these counts replace whatever row and
            // column counts the sheet had when it was built.
            this.fpSpread1_Sheet1.RowCount    = DEFAULT_ROW_SIZE;
            this.fpSpread1_Sheet1.ColumnCount = DEFAULT_COLUMN_SIZE;

            this.productName = productName;

            // Both properties are set before Initialize is called, so Initialize sees the live
            // grid and sheet rather than unset values.
            this.wh.FpSpread1_Sheet1 = fpSpread1_Sheet1;
            this.wh.FpSpread1        = fpSpread1;
            this.wh.Initialize();

            // Receives exactly the same objects as the SpreadHead, so edits made through either
            // helper land in the same cells.
            this.wioh.FpSpread1_Sheet1 = fpSpread1_Sheet1;
            this.wioh.FpSpread1        = fpSpread1;

            // Built last and bound to Sheets[0] of the grid, so it reads and writes only the
            // grid's first sheet.
            dal = new BlockA.DataAccessLayer(this.fpSpread1.Sheets[0]);
        }

        /// <summary>
        /// Standard Dispose pattern: disposing is true when called through Dispose(), and in that
        /// case the components container and whatever it holds are released.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // Runs whether disposing is true or false, so the base form always gets to free its
            // own resources.
            base.Dispose( disposing );
        }
    }
}
