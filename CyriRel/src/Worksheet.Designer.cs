using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using ChartFX.WinForms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;

namespace CyriRel
{
    public partial class Worksheet : Form
    {
        /// <summary>
        /// Builds the merge-ordered menus and a 256-column, 65536-row grid ending in A1 references.
        /// </summary>
        private void InitializeComponent()
        {
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuHeaderName = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuOtherFiles = new System.Windows.Forms.MenuItem();
            this.menuImportExcel = new System.Windows.Forms.MenuItem();
            this.menuExportExcel = new System.Windows.Forms.MenuItem();
            this.menuSavebar = new System.Windows.Forms.MenuItem();
            this.menuSave = new System.Windows.Forms.MenuItem();
            this.menuSaveAs = new System.Windows.Forms.MenuItem();
            this.menuClose = new System.Windows.Forms.MenuItem();
            this.menuPrintBar = new System.Windows.Forms.MenuItem();
            this.menuPrint = new System.Windows.Forms.MenuItem();
            this.menuPrintPreview = new System.Windows.Forms.MenuItem();
            this.menuEdit = new System.Windows.Forms.MenuItem();
            this.menuCut = new System.Windows.Forms.MenuItem();
            this.menuCopy = new System.Windows.Forms.MenuItem();
            this.menuPaste = new System.Windows.Forms.MenuItem();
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
            this.menuSS = new System.Windows.Forms.MenuItem();
            this.menuSS_Full = new System.Windows.Forms.MenuItem();
            this.menuSS_FULL_Raw_Statistics = new System.Windows.Forms.MenuItem();
            this.menuSS_FULL_Log_Transformed = new System.Windows.Forms.MenuItem();
            this.menuSS_WND = new System.Windows.Forms.MenuItem();
            this.menuSS_WND_Raw_Statistics = new System.Windows.Forms.MenuItem();
            this.menuSS_WND_Log_Transformed = new System.Windows.Forms.MenuItem();
            this.menuSS_Raw_Statistics = new System.Windows.Forms.MenuItem();
            this.menuSS_Log_Transformed = new System.Windows.Forms.MenuItem();
            this.menuROS = new System.Windows.Forms.MenuItem();
            this.menuROS_Normal = new System.Windows.Forms.MenuItem();
            this.menuROS_Gamma = new System.Windows.Forms.MenuItem();
            this.menuROS_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuGraph = new System.Windows.Forms.MenuItem();
            this.menuBoxPlot = new System.Windows.Forms.MenuItem();
            this.menuG_BoxPlot_Full = new System.Windows.Forms.MenuItem();
            this.menuG_BoxPlot_WND = new System.Windows.Forms.MenuItem();
            this.menuG_BoxPlot_NoNDs = new System.Windows.Forms.MenuItem();
            this.menuHistogram = new System.Windows.Forms.MenuItem();
            this.menuMultiQQ = new System.Windows.Forms.MenuItem();
            this.menuMQQ_FULL = new System.Windows.Forms.MenuItem();
            this.menuMQQ_WND = new System.Windows.Forms.MenuItem();
            this.menuG_MultiQQ_NoNDs = new System.Windows.Forms.MenuItem();
            this.menuOT = new System.Windows.Forms.MenuItem();
            this.menuOT_Full = new System.Windows.Forms.MenuItem();
            this.menuOT_Compute = new System.Windows.Forms.MenuItem();
            this.menuOT_WND = new System.Windows.Forms.MenuItem();
            this.menuOT_WND_ExcludeNDs = new System.Windows.Forms.MenuItem();
            this.menuOT_WND_DL2 = new System.Windows.Forms.MenuItem();
            this.menuOT_Test = new System.Windows.Forms.MenuItem();
            this.menuGOF = new System.Windows.Forms.MenuItem();
            this.menuGOF_FULL = new System.Windows.Forms.MenuItem();
            this.menuGOF_FULL_Normal = new System.Windows.Forms.MenuItem();
            this.menuGOF_FULL_Gamma = new System.Windows.Forms.MenuItem();
            this.menuGOF_FULL_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuGOF_FULL_GOF_Stats = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_NND = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_Normal = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_Gamma = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_Normal_ROS = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_NROS_Normal = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_NROS_Gamma = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_NROS_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_Gamma_ROS = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_GROS_Normal = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_GROS_Gamma = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_GROS_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_ROS = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_ROS_Normal = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_ROS_Gamma = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_ROS_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_DL2 = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_DL2_Normal = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_DL2_Gamma = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_DL2_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuGOF_WND_GOF_Stats = new System.Windows.Forms.MenuItem();
            this.menuGOF_Normal = new System.Windows.Forms.MenuItem();
            this.menuGOF_Gamma = new System.Windows.Forms.MenuItem();
            this.menuGOF_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuGOF_Stats = new System.Windows.Forms.MenuItem();
            this.menuHT = new System.Windows.Forms.MenuItem();
            this.menuHT_SS = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_Full = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_Full_T_Test = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_FULL_Proportion = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_Full_Sign = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_FULL_WSR = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_FULL_Percentile = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_WND = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_WND_Proportion = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_WND_Sign_Test = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_WND_WSR = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_WND_Percentile = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_T_Test = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_Proportion = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_Sign = new System.Windows.Forms.MenuItem();
            this.menuHT_SS_WSR = new System.Windows.Forms.MenuItem();
            this.menuHT_TS = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_Full = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_Full_T_Test = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_Full_WMW = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_FULL_Slippage = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_FULL_Quantile = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_WND = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_WND_WMW = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_WND_Gehan = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_WND_Slippage = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_WND_Quantile = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_T_Test = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_WMW = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_Slippage = new System.Windows.Forms.MenuItem();
            this.menuHT_TS_Quantile = new System.Windows.Forms.MenuItem();
            this.menuANOVA = new System.Windows.Forms.MenuItem();
            this.menuANOVA_Classical = new System.Windows.Forms.MenuItem();
            this.menuANOVA_Nonparametric = new System.Windows.Forms.MenuItem();
            this.menuTrendTests = new System.Windows.Forms.MenuItem();
            this.menuRegression = new System.Windows.Forms.MenuItem();
            this.menuMannKendall = new System.Windows.Forms.MenuItem();
            this.menuTheilSen = new System.Windows.Forms.MenuItem();
            this.menuTimeSeries = new System.Windows.Forms.MenuItem();
            this.menuBS = new System.Windows.Forms.MenuItem();
            this.menuBS_FULL = new System.Windows.Forms.MenuItem();
            this.menuBS_FULL_Normal = new System.Windows.Forms.MenuItem();
            this.menuBS_FULL_Gamma = new System.Windows.Forms.MenuItem();
            this.menuBS_FULL_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuBS_FULL_NonParametric = new System.Windows.Forms.MenuItem();
            this.menuBS_FULL_All = new System.Windows.Forms.MenuItem();
            this.menuBS_WND = new System.Windows.Forms.MenuItem();
            this.menuBS_WND_Normal = new System.Windows.Forms.MenuItem();
            this.menuBS_WND_Gamma = new System.Windows.Forms.MenuItem();
            this.menuBS_WND_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuBS_WND_NonParametric = new System.Windows.Forms.MenuItem();
            this.menuBS_WND_All = new System.Windows.Forms.MenuItem();
            this.menuBS_Normal = new System.Windows.Forms.MenuItem();
            this.menuBS_Gamma = new System.Windows.Forms.MenuItem();
            this.menuBS_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuBS_NonParametric = new System.Windows.Forms.MenuItem();
            this.menuBS_All = new System.Windows.Forms.MenuItem();
            this.menuUCL = new System.Windows.Forms.MenuItem();
            this.menuUCL_FULL = new System.Windows.Forms.MenuItem();
            this.menuUCL_FULL_Normal = new System.Windows.Forms.MenuItem();
            this.menuUCL_FULL_Gamma = new System.Windows.Forms.MenuItem();
            this.menuUCL_FULL_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuUCL_FULL_NonParametric = new System.Windows.Forms.MenuItem();
            this.menuUCL_FULL_All = new System.Windows.Forms.MenuItem();
            this.menuUCL_WND = new System.Windows.Forms.MenuItem();
            this.menuUCL_WND_Normal = new System.Windows.Forms.MenuItem();
            this.menuUCL_WND_Gamma = new System.Windows.Forms.MenuItem();
            this.menuUCL_WND_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuUCL_WND_Non_Parametric = new System.Windows.Forms.MenuItem();
            this.menuUCL_WND_All = new System.Windows.Forms.MenuItem();
            this.menuUCL_Normal = new System.Windows.Forms.MenuItem();
            this.menuUCL_Gamma = new System.Windows.Forms.MenuItem();
            this.menuUCL_Lognormal = new System.Windows.Forms.MenuItem();
            this.menuUCL_NonParametric = new System.Windows.Forms.MenuItem();
            this.menuUCL_All = new System.Windows.Forms.MenuItem();
            this.fpSpread1 = new FarPoint.Win.Spread.FpSpread();
            this.fpSpread1_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.menuHT_TS_Full_Parametric = new System.Windows.Forms.MenuItem();
            this.menuTrendTestTimeSeriesDataOnly = new System.Windows.Forms.MenuItem();
            this.menuTrendTestTimeSeriesEventAndData = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.menuHeaderName});
            // 
            // menuHeaderName
            // 
            this.menuHeaderName.Index = 0;
            this.menuHeaderName.Text = "Header Name";
            this.menuHeaderName.Click += new System.EventHandler(this.menuHeaderName_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.menuFile,
                                                                                      this.menuEdit,
                                                                                      this.menuItemNumberSamples,
                                                                                      this.menuSS,
                                                                                      this.menuROS,
                                                                                      this.menuGraph,
                                                                                      this.menuOT,
                                                                                      this.menuGOF,
                                                                                      this.menuHT,
                                                                                      this.menuANOVA,
                                                                                      this.menuTrendTests,
                                                                                      this.menuBS,
                                                                                      this.menuUCL});
            // 
            // menuFile
            // 
            this.menuFile.Index = 0;
            this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.menuOtherFiles,
                                                                                     this.menuSavebar,
                                                                                     this.menuSave,
                                                                                     this.menuSaveAs,
                                                                                     this.menuClose,
                                                                                     this.menuPrintBar,
                                                                                     this.menuPrint,
                                                                                     this.menuPrintPreview});
            this.menuFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuFile.Text = "File";
            // 
            // menuOtherFiles
            // 
            this.menuOtherFiles.Index = 0;
            this.menuOtherFiles.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                           this.menuImportExcel,
                                                                                           this.menuExportExcel});
            this.menuOtherFiles.MergeOrder = 4;
            this.menuOtherFiles.Text = "Other Files ...";
            // 
            // menuImportExcel
            // 
            this.menuImportExcel.Index = 0;
            this.menuImportExcel.MergeOrder = 5;
            this.menuImportExcel.Text = "Import Excel ...";
            this.menuImportExcel.Click += new System.EventHandler(this.menuImportExcel_Click);
            // 
            // menuExportExcel
            // 
            this.menuExportExcel.Index = 1;
            this.menuExportExcel.MergeOrder = 6;
            this.menuExportExcel.Text = "Export Excel...";
            this.menuExportExcel.Click += new System.EventHandler(this.menuExportExcel_Click);
            // 
            // menuSavebar
            // 
            this.menuSavebar.Index = 1;
            this.menuSavebar.MergeOrder = 9;
            this.menuSavebar.Text = "-";
            // 
            // menuSave
            // 
            this.menuSave.Index = 2;
            this.menuSave.MergeOrder = 10;
            this.menuSave.Text = "Save";
            this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
            // 
            // menuSaveAs
            // 
            this.menuSaveAs.Index = 3;
            this.menuSaveAs.MergeOrder = 11;
            this.menuSaveAs.Text = "Save As ...";
            this.menuSaveAs.Click += new System.EventHandler(this.menuSaveAs_Click);
            // 
            // menuClose
            // 
            this.menuClose.Index = 4;
            this.menuClose.MergeOrder = 8;
            this.menuClose.Text = "Close";
            this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
            // 
            // menuPrintBar
            // 
            this.menuPrintBar.Index = 5;
            this.menuPrintBar.MergeOrder = 19;
            this.menuPrintBar.Text = "-";
            // 
            // menuPrint
            // 
            this.menuPrint.Index = 6;
            this.menuPrint.MergeOrder = 21;
            this.menuPrint.Text = "Print";
            this.menuPrint.Click += new System.EventHandler(this.menuPrint_Click);
            // 
            // menuPrintPreview
            // 
            this.menuPrintPreview.Index = 7;
            this.menuPrintPreview.MergeOrder = 22;
            this.menuPrintPreview.Text = "Print Preview";
            this.menuPrintPreview.Click += new System.EventHandler(this.menuPrintPreview_Click);
            // 
            // menuEdit
            // 
            this.menuEdit.Index = 1;
            this.menuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.menuCut,
                                                                                     this.menuCopy,
                                                                                     this.menuPaste});
            this.menuEdit.MergeOrder = 50;
            this.menuEdit.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuEdit.Text = "Edit";
            // 
            // menuCut
            // 
            this.menuCut.Index = 0;
            this.menuCut.MergeOrder = 51;
            this.menuCut.Text = "Cut Ctrl+X";
            this.menuCut.Click += new System.EventHandler(this.menuCut_Click);
            // 
            // menuCopy
            // 
            this.menuCopy.Index = 1;
            this.menuCopy.MergeOrder = 52;
            this.menuCopy.Text = "Copy  Ctrl+C";
            this.menuCopy.Click += new System.EventHandler(this.menuCopy_Click);
            // 
            // menuPaste
            // 
            this.menuPaste.Index = 2;
            this.menuPaste.MergeOrder = 53;
            this.menuPaste.Text = "Paste  Ctrl+V";
            this.menuPaste.Click += new System.EventHandler(this.menuPaste_Click);
            // 
            // menuItemNumberSamples
            // 
            this.menuItemNumberSamples.Enabled = false;
            this.menuItemNumberSamples.Index = 2;
            this.menuItemNumberSamples.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                  this.menuNumberSamplesEstimateMean,
                                                                                                  this.menuNumberSamplesHT,
                                                                                                  this.menuNumberSamplesAcceptance});
            this.menuItemNumberSamples.MergeOrder = 70;
            this.menuItemNumberSamples.Text = "Number of Samples";
            this.menuItemNumberSamples.Visible = false;
            // 
            // menuNumberSamplesEstimateMean
            // 
            this.menuNumberSamplesEstimateMean.Enabled = false;
            this.menuNumberSamplesEstimateMean.Index = 0;
            this.menuNumberSamplesEstimateMean.MergeOrder = 71;
            this.menuNumberSamplesEstimateMean.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesEstimateMean.Text = "Estimate Mean";
            this.menuNumberSamplesEstimateMean.Visible = false;
            // 
            // menuNumberSamplesHT
            // 
            this.menuNumberSamplesHT.Enabled = false;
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
            this.menuNumberSamplesHTSS_tTest.Text = "t_Test";
            // 
            // menuNumberSamplesHTSS_Proportion
            // 
            this.menuNumberSamplesHTSS_Proportion.Index = 1;
            this.menuNumberSamplesHTSS_Proportion.MergeOrder = 75;
            this.menuNumberSamplesHTSS_Proportion.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesHTSS_Proportion.Text = "Proportion";
            // 
            // menuNumberSamplesHTSS_SignTest
            // 
            this.menuNumberSamplesHTSS_SignTest.Index = 2;
            this.menuNumberSamplesHTSS_SignTest.MergeOrder = 76;
            this.menuNumberSamplesHTSS_SignTest.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesHTSS_SignTest.Text = "Sign Test";
            // 
            // menuNumberSamplesHTSS_WSR
            // 
            this.menuNumberSamplesHTSS_WSR.Index = 3;
            this.menuNumberSamplesHTSS_WSR.MergeOrder = 77;
            this.menuNumberSamplesHTSS_WSR.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesHTSS_WSR.Text = "Wilcoxon Signed Rank";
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
            this.menuNumberSamplesHT2S_tTest.Text = "t Test";
            // 
            // menuNumberSamplesHT2S_WMW
            // 
            this.menuNumberSamplesHT2S_WMW.Index = 1;
            this.menuNumberSamplesHT2S_WMW.MergeOrder = 82;
            this.menuNumberSamplesHT2S_WMW.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesHT2S_WMW.Text = "Wilcoxon-Mann-Whitney";
            // 
            // menuNumberSamplesAcceptance
            // 
            this.menuNumberSamplesAcceptance.Enabled = false;
            this.menuNumberSamplesAcceptance.Index = 2;
            this.menuNumberSamplesAcceptance.MergeOrder = 85;
            this.menuNumberSamplesAcceptance.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesAcceptance.Text = "Acceptance Sampling ";
            this.menuNumberSamplesAcceptance.Visible = false;
            // 
            // menuSS
            // 
            this.menuSS.Index = 3;
            this.menuSS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                   this.menuSS_Full,
                                                                                   this.menuSS_WND,
                                                                                   this.menuSS_Raw_Statistics,
                                                                                   this.menuSS_Log_Transformed});
            this.menuSS.MergeOrder = 100;
            this.menuSS.Text = "Summary Statistics";
            // 
            // menuSS_Full
            // 
            this.menuSS_Full.Index = 0;
            this.menuSS_Full.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuSS_FULL_Raw_Statistics,
                                                                                        this.menuSS_FULL_Log_Transformed});
            this.menuSS_Full.MergeOrder = 110;
            this.menuSS_Full.Text = "Full";
            // 
            // menuSS_FULL_Raw_Statistics
            // 
            this.menuSS_FULL_Raw_Statistics.Index = 0;
            this.menuSS_FULL_Raw_Statistics.MergeOrder = 111;
            this.menuSS_FULL_Raw_Statistics.Text = "Raw Statistics";
            this.menuSS_FULL_Raw_Statistics.Click += new System.EventHandler(this.menuSS_FULL_Raw_Statistics_Click);
            // 
            // menuSS_FULL_Log_Transformed
            // 
            this.menuSS_FULL_Log_Transformed.Index = 1;
            this.menuSS_FULL_Log_Transformed.MergeOrder = 112;
            this.menuSS_FULL_Log_Transformed.Text = "Log-Transformed";
            this.menuSS_FULL_Log_Transformed.Click += new System.EventHandler(this.menuSS_FULL_Log_Transformed_Click);
            // 
            // menuSS_WND
            // 
            this.menuSS_WND.Index = 1;
            this.menuSS_WND.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuSS_WND_Raw_Statistics,
                                                                                        this.menuSS_WND_Log_Transformed});
            this.menuSS_WND.MergeOrder = 120;
            this.menuSS_WND.Text = "With NDs";
            // 
            // menuSS_WND_Raw_Statistics
            // 
            this.menuSS_WND_Raw_Statistics.Index = 0;
            this.menuSS_WND_Raw_Statistics.MergeOrder = 121;
            this.menuSS_WND_Raw_Statistics.Text = "Raw Statistics";
            this.menuSS_WND_Raw_Statistics.Click += new System.EventHandler(this.menuSS_WND_Raw_Statistics_Click);
            // 
            // menuSS_WND_Log_Transformed
            // 
            this.menuSS_WND_Log_Transformed.Index = 1;
            this.menuSS_WND_Log_Transformed.MergeOrder = 122;
            this.menuSS_WND_Log_Transformed.Text = "Log-Transformed";
            this.menuSS_WND_Log_Transformed.Click += new System.EventHandler(this.menuSS_WND_Log_Transformed_Click);
            // 
            // menuSS_Raw_Statistics
            // 
            this.menuSS_Raw_Statistics.Index = 2;
            this.menuSS_Raw_Statistics.MergeOrder = 125;
            this.menuSS_Raw_Statistics.Text = "Raw Statistics";
            this.menuSS_Raw_Statistics.Click += new System.EventHandler(this.menuSS_Raw_Statistics_Click);
            // 
            // menuSS_Log_Transformed
            // 
            this.menuSS_Log_Transformed.Index = 3;
            this.menuSS_Log_Transformed.MergeOrder = 126;
            this.menuSS_Log_Transformed.Text = "Log-Transformed";
            this.menuSS_Log_Transformed.Click += new System.EventHandler(this.menuSS_Log_Transformed_Click);
            // 
            // menuROS
            // 
            this.menuROS.Index = 4;
            this.menuROS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                    this.menuROS_Normal,
                                                                                    this.menuROS_Gamma,
                                                                                    this.menuROS_Lognormal});
            this.menuROS.MergeOrder = 140;
            this.menuROS.Text = "ROS Est. NDs";
            // 
            // menuROS_Normal
            // 
            this.menuROS_Normal.Index = 0;
            this.menuROS_Normal.MergeOrder = 142;
            this.menuROS_Normal.Text = "Normal ROS";
            this.menuROS_Normal.Click += new System.EventHandler(this.menuROS_Normal_Click);
            // 
            // menuROS_Gamma
            // 
            this.menuROS_Gamma.Index = 1;
            this.menuROS_Gamma.MergeOrder = 143;
            this.menuROS_Gamma.Text = "Gamma ROS";
            this.menuROS_Gamma.Click += new System.EventHandler(this.menuROS_Gamma_Click);
            // 
            // menuROS_Lognormal
            // 
            this.menuROS_Lognormal.Index = 2;
            this.menuROS_Lognormal.MergeOrder = 144;
            this.menuROS_Lognormal.Text = "Lognormal ROS";
            this.menuROS_Lognormal.Click += new System.EventHandler(this.menuROS_Lognormal_Click);
            // 
            // menuGraph
            // 
            this.menuGraph.Index = 5;
            this.menuGraph.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.menuBoxPlot,
                                                                                      this.menuG_BoxPlot_NoNDs,
                                                                                      this.menuHistogram,
                                                                                      this.menuMultiQQ,
                                                                                      this.menuG_MultiQQ_NoNDs});
            this.menuGraph.MergeOrder = 150;
            this.menuGraph.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuGraph.Text = "Graphs";
            // 
            // menuBoxPlot
            // 
            this.menuBoxPlot.Index = 0;
            this.menuBoxPlot.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuG_BoxPlot_Full,
                                                                                        this.menuG_BoxPlot_WND});
            this.menuBoxPlot.MergeOrder = 161;
            this.menuBoxPlot.Text = "Box Plot";
            // 
            // menuG_BoxPlot_Full
            // 
            this.menuG_BoxPlot_Full.Index = 0;
            this.menuG_BoxPlot_Full.MergeOrder = 162;
            this.menuG_BoxPlot_Full.Text = "Full (w/o NDs)";
            this.menuG_BoxPlot_Full.Click += new System.EventHandler(this.menuG_BoxPlot_Full_Click);
            // 
            // menuG_BoxPlot_WND
            // 
            this.menuG_BoxPlot_WND.Index = 1;
            this.menuG_BoxPlot_WND.MergeOrder = 163;
            this.menuG_BoxPlot_WND.Text = "With NDs";
            this.menuG_BoxPlot_WND.Click += new System.EventHandler(this.menuG_BoxPlot_WND_Click);
            // 
            // menuG_BoxPlot_NoNDs
            // 
            this.menuG_BoxPlot_NoNDs.Index = 1;
            this.menuG_BoxPlot_NoNDs.MergeOrder = 165;
            this.menuG_BoxPlot_NoNDs.Text = "Box Plot";
            this.menuG_BoxPlot_NoNDs.Click += new System.EventHandler(this.menuG_BoxPlot_NoNDs_Click);
            // 
            // menuHistogram
            // 
            this.menuHistogram.Index = 2;
            this.menuHistogram.MergeOrder = 169;
            this.menuHistogram.Text = "Histogram";
            this.menuHistogram.Click += new System.EventHandler(this.menuHistogram_Click);
            // 
            // menuMultiQQ
            // 
            this.menuMultiQQ.Index = 3;
            this.menuMultiQQ.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuMQQ_FULL,
                                                                                        this.menuMQQ_WND});
            this.menuMultiQQ.MergeOrder = 170;
            this.menuMultiQQ.Text = "Multi-QQ";
            // 
            // menuMQQ_FULL
            // 
            this.menuMQQ_FULL.Index = 0;
            this.menuMQQ_FULL.MergeOrder = 171;
            this.menuMQQ_FULL.Text = "Full (w/o NDs)";
            this.menuMQQ_FULL.Click += new System.EventHandler(this.menuMQQ_FULL_Click);
            // 
            // menuMQQ_WND
            // 
            this.menuMQQ_WND.Index = 1;
            this.menuMQQ_WND.MergeOrder = 172;
            this.menuMQQ_WND.Text = "With NDs";
            this.menuMQQ_WND.Click += new System.EventHandler(this.menuMQQ_WND_Click);
            // 
            // menuG_MultiQQ_NoNDs
            // 
            this.menuG_MultiQQ_NoNDs.Index = 4;
            this.menuG_MultiQQ_NoNDs.MergeOrder = 173;
            this.menuG_MultiQQ_NoNDs.Text = "Multi-QQ";
            this.menuG_MultiQQ_NoNDs.Click += new System.EventHandler(this.menuG_MultiQQ_NoNDs_Click);
            // 
            // menuOT
            // 
            this.menuOT.Index = 6;
            this.menuOT.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                   this.menuOT_Full,
                                                                                   this.menuOT_WND,
                                                                                   this.menuOT_Test});
            this.menuOT.MergeOrder = 200;
            this.menuOT.Text = "Outlier Tests";
            // 
            // menuOT_Full
            // 
            this.menuOT_Full.Index = 0;
            this.menuOT_Full.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuOT_Compute});
            this.menuOT_Full.MergeOrder = 210;
            this.menuOT_Full.Text = "Full";
            // 
            // menuOT_Compute
            // 
            this.menuOT_Compute.Index = 0;
            this.menuOT_Compute.MergeOrder = 215;
            this.menuOT_Compute.Text = "Compute";
            this.menuOT_Compute.Click += new System.EventHandler(this.menuOT_Compute_Click);
            // 
            // menuOT_WND
            // 
            this.menuOT_WND.Index = 1;
            this.menuOT_WND.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.menuOT_WND_ExcludeNDs,
                                                                                       this.menuOT_WND_DL2});
            this.menuOT_WND.MergeOrder = 220;
            this.menuOT_WND.Text = "With NDs";
            // 
            // menuOT_WND_ExcludeNDs
            // 
            this.menuOT_WND_ExcludeNDs.Index = 0;
            this.menuOT_WND_ExcludeNDs.MergeOrder = 222;
            this.menuOT_WND_ExcludeNDs.Text = "Exclude NDs";
            this.menuOT_WND_ExcludeNDs.Click += new System.EventHandler(this.menuOT_WND_ExcludeNDs_Click);
            // 
            // menuOT_WND_DL2
            // 
            this.menuOT_WND_DL2.Index = 1;
            this.menuOT_WND_DL2.MergeOrder = 224;
            this.menuOT_WND_DL2.Text = "DL/2 Estimates";
            this.menuOT_WND_DL2.Click += new System.EventHandler(this.menuOT_WND_DL2_Click);
            // 
            // menuOT_Test
            // 
            this.menuOT_Test.Index = 2;
            this.menuOT_Test.MergeOrder = 230;
            this.menuOT_Test.Text = "Compute";
            this.menuOT_Test.Click += new System.EventHandler(this.menuOT_Test_Click);
            // 
            // menuGOF
            // 
            this.menuGOF.Index = 7;
            this.menuGOF.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                    this.menuGOF_FULL,
                                                                                    this.menuGOF_WND,
                                                                                    this.menuGOF_Normal,
                                                                                    this.menuGOF_Gamma,
                                                                                    this.menuGOF_Lognormal,
                                                                                    this.menuGOF_Stats});
            this.menuGOF.MergeOrder = 300;
            this.menuGOF.Text = "Goodness-of-Fit";
            // 
            // menuGOF_FULL
            // 
            this.menuGOF_FULL.Index = 0;
            this.menuGOF_FULL.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.menuGOF_FULL_Normal,
                                                                                         this.menuGOF_FULL_Gamma,
                                                                                         this.menuGOF_FULL_Lognormal,
                                                                                         this.menuGOF_FULL_GOF_Stats});
            this.menuGOF_FULL.MergeOrder = 310;
            this.menuGOF_FULL.Text = "Full";
            // 
            // menuGOF_FULL_Normal
            // 
            this.menuGOF_FULL_Normal.Index = 0;
            this.menuGOF_FULL_Normal.MergeOrder = 311;
            this.menuGOF_FULL_Normal.Text = "Normal";
            this.menuGOF_FULL_Normal.Click += new System.EventHandler(this.menuGOF_FULL_Normal_Click);
            // 
            // menuGOF_FULL_Gamma
            // 
            this.menuGOF_FULL_Gamma.Index = 1;
            this.menuGOF_FULL_Gamma.MergeOrder = 312;
            this.menuGOF_FULL_Gamma.Text = "Gamma";
            this.menuGOF_FULL_Gamma.Click += new System.EventHandler(this.menuGOF_FULL_Gamma_Click);
            // 
            // menuGOF_FULL_Lognormal
            // 
            this.menuGOF_FULL_Lognormal.Index = 2;
            this.menuGOF_FULL_Lognormal.MergeOrder = 313;
            this.menuGOF_FULL_Lognormal.Text = "Lognormal";
            this.menuGOF_FULL_Lognormal.Click += new System.EventHandler(this.menuGOF_FULL_Lognormal_Click);
            // 
            // menuGOF_FULL_GOF_Stats
            // 
            this.menuGOF_FULL_GOF_Stats.Index = 3;
            this.menuGOF_FULL_GOF_Stats.MergeOrder = 314;
            this.menuGOF_FULL_GOF_Stats.Text = "G.O.F. Statistics";
            this.menuGOF_FULL_GOF_Stats.Click += new System.EventHandler(this.menuGOF_FULL_GOF_Stats_Click);
            // 
            // menuGOF_WND
            // 
            this.menuGOF_WND.Index = 1;
            this.menuGOF_WND.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuGOF_WND_NND,
                                                                                        this.menuGOF_WND_Normal_ROS,
                                                                                        this.menuGOF_WND_Gamma_ROS,
                                                                                        this.menuGOF_WND_ROS,
                                                                                        this.menuGOF_WND_DL2,
                                                                                        this.menuGOF_WND_GOF_Stats});
            this.menuGOF_WND.MergeOrder = 319;
            this.menuGOF_WND.Text = "With NDs";
            // 
            // menuGOF_WND_NND
            // 
            this.menuGOF_WND_NND.Index = 0;
            this.menuGOF_WND_NND.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                             this.menuGOF_WND_Normal,
                                                                                             this.menuGOF_WND_Gamma,
                                                                                             this.menuGOF_WND_Lognormal});
            this.menuGOF_WND_NND.MergeOrder = 320;
            this.menuGOF_WND_NND.Text = "Exclude NDs";
            // 
            // menuGOF_WND_Normal
            // 
            this.menuGOF_WND_Normal.Index = 0;
            this.menuGOF_WND_Normal.MergeOrder = 321;
            this.menuGOF_WND_Normal.Text = "Normal";
            this.menuGOF_WND_Normal.Click += new System.EventHandler(this.menuGOF_WND_Normal_Click);
            // 
            // menuGOF_WND_Gamma
            // 
            this.menuGOF_WND_Gamma.Index = 1;
            this.menuGOF_WND_Gamma.MergeOrder = 322;
            this.menuGOF_WND_Gamma.Text = "Gamma";
            this.menuGOF_WND_Gamma.Click += new System.EventHandler(this.menuGOF_WND_Gamma_Click);
            // 
            // menuGOF_WND_Lognormal
            // 
            this.menuGOF_WND_Lognormal.Index = 2;
            this.menuGOF_WND_Lognormal.MergeOrder = 323;
            this.menuGOF_WND_Lognormal.Text = "Lognormal";
            this.menuGOF_WND_Lognormal.Click += new System.EventHandler(this.menuGOF_WND_Lognormal_Click);
            // 
            // menuGOF_WND_Normal_ROS
            // 
            this.menuGOF_WND_Normal_ROS.Index = 1;
            this.menuGOF_WND_Normal_ROS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                   this.menuGOF_WND_NROS_Normal,
                                                                                                   this.menuGOF_WND_NROS_Gamma,
                                                                                                   this.menuGOF_WND_NROS_Lognormal});
            this.menuGOF_WND_Normal_ROS.MergeOrder = 324;
            this.menuGOF_WND_Normal_ROS.Text = "Normal-ROS Estimates";
            // 
            // menuGOF_WND_NROS_Normal
            // 
            this.menuGOF_WND_NROS_Normal.Index = 0;
            this.menuGOF_WND_NROS_Normal.MergeOrder = 325;
            this.menuGOF_WND_NROS_Normal.Text = "Normal";
            this.menuGOF_WND_NROS_Normal.Click += new System.EventHandler(this.menuGOF_WND_NROS_Normal_Click);
            // 
            // menuGOF_WND_NROS_Gamma
            // 
            this.menuGOF_WND_NROS_Gamma.Index = 1;
            this.menuGOF_WND_NROS_Gamma.MergeOrder = 326;
            this.menuGOF_WND_NROS_Gamma.Text = "Gamma";
            this.menuGOF_WND_NROS_Gamma.Click += new System.EventHandler(this.menuGOF_WND_NROS_Gamma_Click);
            // 
            // menuGOF_WND_NROS_Lognormal
            // 
            this.menuGOF_WND_NROS_Lognormal.Index = 2;
            this.menuGOF_WND_NROS_Lognormal.MergeOrder = 327;
            this.menuGOF_WND_NROS_Lognormal.Text = "Lognormal";
            this.menuGOF_WND_NROS_Lognormal.Click += new System.EventHandler(this.menuGOF_WND_NROS_Lognormal_Click);
            // 
            // menuGOF_WND_Gamma_ROS
            // 
            this.menuGOF_WND_Gamma_ROS.Index = 2;
            this.menuGOF_WND_Gamma_ROS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                   this.menuGOF_WND_GROS_Normal,
                                                                                                   this.menuGOF_WND_GROS_Gamma,
                                                                                                   this.menuGOF_WND_GROS_Lognormal});
            this.menuGOF_WND_Gamma_ROS.MergeOrder = 330;
            this.menuGOF_WND_Gamma_ROS.Text = "Gamma-ROS Estimates";
            // 
            // menuGOF_WND_GROS_Normal
            // 
            this.menuGOF_WND_GROS_Normal.Index = 0;
            this.menuGOF_WND_GROS_Normal.MergeOrder = 331;
            this.menuGOF_WND_GROS_Normal.Text = "Normal";
            this.menuGOF_WND_GROS_Normal.Click += new System.EventHandler(this.menuGOF_WND_GROS_Normal_Click);
            // 
            // menuGOF_WND_GROS_Gamma
            // 
            this.menuGOF_WND_GROS_Gamma.Index = 1;
            this.menuGOF_WND_GROS_Gamma.MergeOrder = 332;
            this.menuGOF_WND_GROS_Gamma.Text = "Gamma";
            this.menuGOF_WND_GROS_Gamma.Click += new System.EventHandler(this.menuGOF_WND_GROS_Gamma_Click);
            // 
            // menuGOF_WND_GROS_Lognormal
            // 
            this.menuGOF_WND_GROS_Lognormal.Index = 2;
            this.menuGOF_WND_GROS_Lognormal.MergeOrder = 333;
            this.menuGOF_WND_GROS_Lognormal.Text = "Lognormal";
            this.menuGOF_WND_GROS_Lognormal.Click += new System.EventHandler(this.menuGOF_WND_GROS_Lognormal_Click);
            // 
            // menuGOF_WND_ROS
            // 
            this.menuGOF_WND_ROS.Index = 3;
            this.menuGOF_WND_ROS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                            this.menuGOF_WND_ROS_Normal,
                                                                                            this.menuGOF_WND_ROS_Gamma,
                                                                                            this.menuGOF_WND_ROS_Lognormal});
            this.menuGOF_WND_ROS.MergeOrder = 335;
            this.menuGOF_WND_ROS.Text = "Log-ROS Estimates";
            // 
            // menuGOF_WND_ROS_Normal
            // 
            this.menuGOF_WND_ROS_Normal.Index = 0;
            this.menuGOF_WND_ROS_Normal.MergeOrder = 336;
            this.menuGOF_WND_ROS_Normal.Text = "Normal";
            this.menuGOF_WND_ROS_Normal.Click += new System.EventHandler(this.menuGOF_WND_ROS_Normal_Click);
            // 
            // menuGOF_WND_ROS_Gamma
            // 
            this.menuGOF_WND_ROS_Gamma.Index = 1;
            this.menuGOF_WND_ROS_Gamma.MergeOrder = 337;
            this.menuGOF_WND_ROS_Gamma.Text = "Gamma";
            this.menuGOF_WND_ROS_Gamma.Click += new System.EventHandler(this.menuGOF_WND_ROS_Gamma_Click);
            // 
            // menuGOF_WND_ROS_Lognormal
            // 
            this.menuGOF_WND_ROS_Lognormal.Index = 2;
            this.menuGOF_WND_ROS_Lognormal.MergeOrder = 338;
            this.menuGOF_WND_ROS_Lognormal.Text = "Lognormal";
            this.menuGOF_WND_ROS_Lognormal.Click += new System.EventHandler(this.menuGOF_WND_ROS_Lognormal_Click);
            // 
            // menuGOF_WND_DL2
            // 
            this.menuGOF_WND_DL2.Index = 4;
            this.menuGOF_WND_DL2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                             this.menuGOF_WND_DL2_Normal,
                                                                                             this.menuGOF_WND_DL2_Gamma,
                                                                                             this.menuGOF_WND_DL2_Lognormal});
            this.menuGOF_WND_DL2.MergeOrder = 340;
            this.menuGOF_WND_DL2.Text = "DL/2 Estimates";
            // 
            // menuGOF_WND_DL2_Normal
            // 
            this.menuGOF_WND_DL2_Normal.Index = 0;
            this.menuGOF_WND_DL2_Normal.MergeOrder = 341;
            this.menuGOF_WND_DL2_Normal.Text = "Normal";
            this.menuGOF_WND_DL2_Normal.Click += new System.EventHandler(this.menuGOF_WND_DL2_Normal_Click);
            // 
            // menuGOF_WND_DL2_Gamma
            // 
            this.menuGOF_WND_DL2_Gamma.Index = 1;
            this.menuGOF_WND_DL2_Gamma.MergeOrder = 342;
            this.menuGOF_WND_DL2_Gamma.Text = "Gamma";
            this.menuGOF_WND_DL2_Gamma.Click += new System.EventHandler(this.menuGOF_WND_DL2_Gamma_Click);
            // 
            // menuGOF_WND_DL2_Lognormal
            // 
            this.menuGOF_WND_DL2_Lognormal.Index = 2;
            this.menuGOF_WND_DL2_Lognormal.MergeOrder = 343;
            this.menuGOF_WND_DL2_Lognormal.Text = "Lognormal";
            this.menuGOF_WND_DL2_Lognormal.Click += new System.EventHandler(this.menuGOF_WND_DL2_Lognormal_Click);
            // 
            // menuGOF_WND_GOF_Stats
            // 
            this.menuGOF_WND_GOF_Stats.Index = 5;
            this.menuGOF_WND_GOF_Stats.MergeOrder = 348;
            this.menuGOF_WND_GOF_Stats.Text = "G.O.F. Statistics";
            this.menuGOF_WND_GOF_Stats.Click += new System.EventHandler(this.menuGOF_WND_GOF_Stats_Click);
            // 
            // menuGOF_Normal
            // 
            this.menuGOF_Normal.Index = 2;
            this.menuGOF_Normal.MergeOrder = 301;
            this.menuGOF_Normal.Text = "Normal";
            this.menuGOF_Normal.Click += new System.EventHandler(this.menuGOF_Normal_Click);
            // 
            // menuGOF_Gamma
            // 
            this.menuGOF_Gamma.Index = 3;
            this.menuGOF_Gamma.MergeOrder = 302;
            this.menuGOF_Gamma.Text = "Gamma";
            this.menuGOF_Gamma.Click += new System.EventHandler(this.menuGOF_Gamma_Click);
            // 
            // menuGOF_Lognormal
            // 
            this.menuGOF_Lognormal.Index = 4;
            this.menuGOF_Lognormal.MergeOrder = 303;
            this.menuGOF_Lognormal.Text = "Lognormal";
            this.menuGOF_Lognormal.Click += new System.EventHandler(this.menuGOF_Lognormal_Click);
            // 
            // menuGOF_Stats
            // 
            this.menuGOF_Stats.Index = 5;
            this.menuGOF_Stats.MergeOrder = 304;
            this.menuGOF_Stats.Text = "G.O.F. Statistics";
            this.menuGOF_Stats.Click += new System.EventHandler(this.menuGOF_Stats_Click);
            // 
            // menuHT
            // 
            this.menuHT.Index = 8;
            this.menuHT.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                   this.menuHT_SS,
                                                                                   this.menuHT_TS});
            this.menuHT.MergeOrder = 350;
            this.menuHT.Text = "Hypothesis Testing";
            // 
            // menuHT_SS
            // 
            this.menuHT_SS.Index = 0;
            this.menuHT_SS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.menuHT_SS_Full,
                                                                                      this.menuHT_SS_WND,
                                                                                      this.menuHT_SS_T_Test,
                                                                                      this.menuHT_SS_Proportion,
                                                                                      this.menuHT_SS_Sign,
                                                                                      this.menuHT_SS_WSR});
            this.menuHT_SS.MergeOrder = 351;
            this.menuHT_SS.Text = "Single Sample";
            // 
            // menuHT_SS_Full
            // 
            this.menuHT_SS_Full.Index = 0;
            this.menuHT_SS_Full.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                           this.menuHT_SS_Full_T_Test,
                                                                                           this.menuHT_SS_FULL_Proportion,
                                                                                           this.menuHT_SS_Full_Sign,
                                                                                           this.menuHT_SS_FULL_WSR,
                                                                                           this.menuHT_SS_FULL_Percentile});
            this.menuHT_SS_Full.MergeOrder = 352;
            this.menuHT_SS_Full.Text = "Full (w/o NDs)";
            // 
            // menuHT_SS_Full_T_Test
            // 
            this.menuHT_SS_Full_T_Test.Index = 0;
            this.menuHT_SS_Full_T_Test.MergeOrder = 353;
            this.menuHT_SS_Full_T_Test.Text = "t-Test";
            this.menuHT_SS_Full_T_Test.Click += new System.EventHandler(this.menuHT_SS_Full_T_Test_Click);
            // 
            // menuHT_SS_FULL_Proportion
            // 
            this.menuHT_SS_FULL_Proportion.Index = 1;
            this.menuHT_SS_FULL_Proportion.MergeOrder = 354;
            this.menuHT_SS_FULL_Proportion.Text = "Proportion";
            this.menuHT_SS_FULL_Proportion.Click += new System.EventHandler(this.menuHT_SS_FULL_Proportion_Click);
            // 
            // menuHT_SS_Full_Sign
            // 
            this.menuHT_SS_Full_Sign.Index = 2;
            this.menuHT_SS_Full_Sign.MergeOrder = 355;
            this.menuHT_SS_Full_Sign.Text = "Sign test";
            this.menuHT_SS_Full_Sign.Click += new System.EventHandler(this.menuHT_SS_Full_Sign_Click);
            // 
            // menuHT_SS_FULL_WSR
            // 
            this.menuHT_SS_FULL_WSR.Index = 3;
            this.menuHT_SS_FULL_WSR.MergeOrder = 356;
            this.menuHT_SS_FULL_WSR.Text = "Wilcoxon Signed Rank";
            this.menuHT_SS_FULL_WSR.Click += new System.EventHandler(this.menuHT_SS_FULL_WSR_Click);
            // 
            // menuHT_SS_FULL_Percentile
            // 
            this.menuHT_SS_FULL_Percentile.Index = 4;
            this.menuHT_SS_FULL_Percentile.MergeOrder = 357;
            this.menuHT_SS_FULL_Percentile.Text = "Percentile";
            this.menuHT_SS_FULL_Percentile.Visible = false;
            this.menuHT_SS_FULL_Percentile.Click += new System.EventHandler(this.menuHT_SS_FULL_Percentile_Click);
            // 
            // menuHT_SS_WND
            // 
            this.menuHT_SS_WND.Index = 1;
            this.menuHT_SS_WND.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          this.menuHT_SS_WND_Proportion,
                                                                                          this.menuHT_SS_WND_Sign_Test,
                                                                                          this.menuHT_SS_WND_WSR,
                                                                                          this.menuHT_SS_WND_Percentile});
            this.menuHT_SS_WND.MergeOrder = 360;
            this.menuHT_SS_WND.Text = "With NDs";
            // 
            // menuHT_SS_WND_Proportion
            // 
            this.menuHT_SS_WND_Proportion.Index = 0;
            this.menuHT_SS_WND_Proportion.MergeOrder = 361;
            this.menuHT_SS_WND_Proportion.Text = "Proportion";
            this.menuHT_SS_WND_Proportion.Click += new System.EventHandler(this.menuHT_SS_WND_Proportion_Click);
            // 
            // menuHT_SS_WND_Sign_Test
            // 
            this.menuHT_SS_WND_Sign_Test.Index = 1;
            this.menuHT_SS_WND_Sign_Test.MergeOrder = 362;
            this.menuHT_SS_WND_Sign_Test.Text = "Sign test";
            this.menuHT_SS_WND_Sign_Test.Click += new System.EventHandler(this.menuHT_SS_WND_Sign_Test_Click);
            // 
            // menuHT_SS_WND_WSR
            // 
            this.menuHT_SS_WND_WSR.Index = 2;
            this.menuHT_SS_WND_WSR.MergeOrder = 363;
            this.menuHT_SS_WND_WSR.Text = "Wilcoxon Signed Rank";
            this.menuHT_SS_WND_WSR.Click += new System.EventHandler(this.menuHT_SS_WND_WSR_Click);
            // 
            // menuHT_SS_WND_Percentile
            // 
            this.menuHT_SS_WND_Percentile.Index = 3;
            this.menuHT_SS_WND_Percentile.MergeOrder = 364;
            this.menuHT_SS_WND_Percentile.Text = "Percentile";
            this.menuHT_SS_WND_Percentile.Visible = false;
            this.menuHT_SS_WND_Percentile.Click += new System.EventHandler(this.menuHT_SS_WND_Percentile_Click);
            // 
            // menuHT_SS_T_Test
            // 
            this.menuHT_SS_T_Test.Index = 2;
            this.menuHT_SS_T_Test.MergeOrder = 362;
            this.menuHT_SS_T_Test.Text = "t-Test";
            this.menuHT_SS_T_Test.Click += new System.EventHandler(this.menuHT_SS_T_Test_Click);
            // 
            // menuHT_SS_Proportion
            // 
            this.menuHT_SS_Proportion.Index = 3;
            this.menuHT_SS_Proportion.MergeOrder = 364;
            this.menuHT_SS_Proportion.Text = "Proportion";
            this.menuHT_SS_Proportion.Click += new System.EventHandler(this.menuHT_SS_Proportion_Click);
            // 
            // menuHT_SS_Sign
            // 
            this.menuHT_SS_Sign.Index = 4;
            this.menuHT_SS_Sign.MergeOrder = 366;
            this.menuHT_SS_Sign.Text = "Sign test";
            this.menuHT_SS_Sign.Click += new System.EventHandler(this.menuHT_SS_Sign_Click);
            // 
            // menuHT_SS_WSR
            // 
            this.menuHT_SS_WSR.Index = 5;
            this.menuHT_SS_WSR.MergeOrder = 368;
            this.menuHT_SS_WSR.Text = "Wilcoxon Signed Rank";
            this.menuHT_SS_WSR.Click += new System.EventHandler(this.menuHT_SS_WSR_Click);
            // 
            // menuHT_TS
            // 
            this.menuHT_TS.Index = 1;
            this.menuHT_TS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.menuHT_TS_Full,
                                                                                      this.menuHT_TS_WND,
                                                                                      this.menuHT_TS_T_Test,
                                                                                      this.menuHT_TS_WMW,
                                                                                      this.menuHT_TS_Slippage,
                                                                                      this.menuHT_TS_Quantile});
            this.menuHT_TS.MergeOrder = 370;
            this.menuHT_TS.Text = "Two Sample";
            // 
            // menuHT_TS_Full
            // 
            this.menuHT_TS_Full.Index = 0;
            this.menuHT_TS_Full.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                           this.menuHT_TS_Full_T_Test,
                                                                                           this.menuHT_TS_Full_WMW,
                                                                                           this.menuHT_TS_FULL_Slippage,
                                                                                           this.menuHT_TS_FULL_Quantile});
            this.menuHT_TS_Full.MergeOrder = 371;
            this.menuHT_TS_Full.Text = "Full (w/o NDs)";
            // 
            // menuHT_TS_Full_T_Test
            // 
            this.menuHT_TS_Full_T_Test.Index = 0;
            this.menuHT_TS_Full_T_Test.MergeOrder = 372;
            this.menuHT_TS_Full_T_Test.Text = "t Test";
            this.menuHT_TS_Full_T_Test.Click += new System.EventHandler(this.menuHT_TS_Full_T_TEST_Click);
            // 
            // menuHT_TS_Full_WMW
            // 
            this.menuHT_TS_Full_WMW.Index = 1;
            this.menuHT_TS_Full_WMW.MergeOrder = 373;
            this.menuHT_TS_Full_WMW.Text = "Wilcoxon-Mann-Whitney";
            this.menuHT_TS_Full_WMW.Click += new System.EventHandler(this.menuHT_TS_FULL_WMW_Click);
            // 
            // menuHT_TS_FULL_Slippage
            // 
            this.menuHT_TS_FULL_Slippage.Index = 2;
            this.menuHT_TS_FULL_Slippage.MergeOrder = 374;
            this.menuHT_TS_FULL_Slippage.Text = "Slippage Test";
            this.menuHT_TS_FULL_Slippage.Visible = false;
            this.menuHT_TS_FULL_Slippage.Click += new System.EventHandler(this.menuHT_TS_FULL_Slippage_Click);
            // 
            // menuHT_TS_FULL_Quantile
            // 
            this.menuHT_TS_FULL_Quantile.Index = 3;
            this.menuHT_TS_FULL_Quantile.MergeOrder = 375;
            this.menuHT_TS_FULL_Quantile.Text = "Quantile test";
            this.menuHT_TS_FULL_Quantile.Click += new System.EventHandler(this.menuHT_TS_FULL_Quantile_Click);
            // 
            // menuHT_TS_WND
            // 
            this.menuHT_TS_WND.Index = 1;
            this.menuHT_TS_WND.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          this.menuHT_TS_WND_WMW,
                                                                                          this.menuHT_TS_WND_Gehan,
                                                                                          this.menuHT_TS_WND_Slippage,
                                                                                          this.menuHT_TS_WND_Quantile});
            this.menuHT_TS_WND.MergeOrder = 380;
            this.menuHT_TS_WND.Text = "With NDs";
            // 
            // menuHT_TS_WND_WMW
            // 
            this.menuHT_TS_WND_WMW.Index = 0;
            this.menuHT_TS_WND_WMW.MergeOrder = 381;
            this.menuHT_TS_WND_WMW.Text = "Wilcoxon-Mann-Whitney";
            this.menuHT_TS_WND_WMW.Click += new System.EventHandler(this.menuHT_TS_WND_WMW_Click);
            // 
            // menuHT_TS_WND_Gehan
            // 
            this.menuHT_TS_WND_Gehan.Index = 1;
            this.menuHT_TS_WND_Gehan.MergeOrder = 382;
            this.menuHT_TS_WND_Gehan.Text = "Gehan";
            this.menuHT_TS_WND_Gehan.Click += new System.EventHandler(this.menuHT_TS_WND_Gehan_Click);
            // 
            // menuHT_TS_WND_Slippage
            // 
            this.menuHT_TS_WND_Slippage.Index = 2;
            this.menuHT_TS_WND_Slippage.MergeOrder = 383;
            this.menuHT_TS_WND_Slippage.Text = "Slippage Test";
            this.menuHT_TS_WND_Slippage.Visible = false;
            this.menuHT_TS_WND_Slippage.Click += new System.EventHandler(this.menuHT_TS_WND_Slippage_Click);
            // 
            // menuHT_TS_WND_Quantile
            // 
            this.menuHT_TS_WND_Quantile.Index = 3;
            this.menuHT_TS_WND_Quantile.MergeOrder = 384;
            this.menuHT_TS_WND_Quantile.Text = "Quantile Test";
            this.menuHT_TS_WND_Quantile.Click += new System.EventHandler(this.menuHT_TS_WND_Quantile_Click);
            // 
            // menuHT_TS_T_Test
            // 
            this.menuHT_TS_T_Test.Index = 2;
            this.menuHT_TS_T_Test.MergeOrder = 382;
            this.menuHT_TS_T_Test.Text = "t Test";
            this.menuHT_TS_T_Test.Click += new System.EventHandler(this.menuHT_TS_T_Test_Click);
            // 
            // menuHT_TS_WMW
            // 
            this.menuHT_TS_WMW.Index = 3;
            this.menuHT_TS_WMW.MergeOrder = 384;
            this.menuHT_TS_WMW.Text = "Wilcoxon-Mann-Whitney";
            this.menuHT_TS_WMW.Click += new System.EventHandler(this.menuHT_TS_WMW_Click);
            // 
            // menuHT_TS_Slippage
            // 
            this.menuHT_TS_Slippage.Index = 4;
            this.menuHT_TS_Slippage.MergeOrder = 386;
            this.menuHT_TS_Slippage.Text = "Slippage Test";
            this.menuHT_TS_Slippage.Visible = false;
            // 
            // menuHT_TS_Quantile
            // 
            this.menuHT_TS_Quantile.Index = 5;
            this.menuHT_TS_Quantile.MergeOrder = 388;
            this.menuHT_TS_Quantile.Text = "Quantile test";
            this.menuHT_TS_Quantile.Click += new System.EventHandler(this.menuHT_TS_Quantile_Click);
            // 
            // menuANOVA
            // 
            this.menuANOVA.Index = 9;
            this.menuANOVA.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.menuANOVA_Classical,
                                                                                      this.menuANOVA_Nonparametric});
            this.menuANOVA.MergeOrder = 400;
            this.menuANOVA.Text = "ANOVA";
            // 
            // menuANOVA_Classical
            // 
            this.menuANOVA_Classical.Index = 0;
            this.menuANOVA_Classical.MergeOrder = 402;
            this.menuANOVA_Classical.Text = "Classical";
            this.menuANOVA_Classical.Click += new System.EventHandler(this.menuANOVA_Classical_Click);
            // 
            // menuANOVA_Nonparametric
            // 
            this.menuANOVA_Nonparametric.Index = 1;
            this.menuANOVA_Nonparametric.MergeOrder = 408;
            this.menuANOVA_Nonparametric.Text = "Nonparametric";
            this.menuANOVA_Nonparametric.Click += new System.EventHandler(this.menuANOVA_Nonparametric_Click);
            // 
            // menuTrendTests
            // 
            this.menuTrendTests.Index = 10;
            this.menuTrendTests.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                           this.menuRegression,
                                                                                           this.menuMannKendall,
                                                                                           this.menuTheilSen,
                                                                                           this.menuTimeSeries});
            this.menuTrendTests.MergeOrder = 410;
            this.menuTrendTests.Text = "Trend Tests";
            // 
            // menuRegression
            // 
            this.menuRegression.Index = 0;
            this.menuRegression.MergeOrder = 412;
            this.menuRegression.Text = "Regression";
            this.menuRegression.Click += new System.EventHandler(this.menuRegression_Click);
            // 
            // menuMannKendall
            // 
            this.menuMannKendall.Index = 1;
            this.menuMannKendall.MergeOrder = 414;
            this.menuMannKendall.Text = "Mann-Kendall";
            this.menuMannKendall.Click += new System.EventHandler(this.menuMannKendall_Click);
            // 
            // menuTheilSen
            // 
            this.menuTheilSen.Index = 2;
            this.menuTheilSen.MergeOrder = 416;
            this.menuTheilSen.Text = "Theil-Sen";
            this.menuTheilSen.Click += new System.EventHandler(this.menuTheilSen_Click);
            // 
            // menuTimeSeries
            // 
            this.menuTimeSeries.Index = 3;
            this.menuTimeSeries.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                           this.menuTrendTestTimeSeriesDataOnly,
                                                                                           this.menuTrendTestTimeSeriesEventAndData});
            this.menuTimeSeries.MergeOrder = 417;
            this.menuTimeSeries.Text = "Time Series Plots";
            // 
            // menuBS
            // 
            this.menuBS.Index = 11;
            this.menuBS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                   this.menuBS_FULL,
                                                                                   this.menuBS_WND,
                                                                                   this.menuBS_Normal,
                                                                                   this.menuBS_Gamma,
                                                                                   this.menuBS_Lognormal,
                                                                                   this.menuBS_NonParametric,
                                                                                   this.menuBS_All});
            this.menuBS.MergeOrder = 600;
            this.menuBS.Text = "Background";
            // 
            // menuBS_FULL
            // 
            this.menuBS_FULL.Index = 0;
            this.menuBS_FULL.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuBS_FULL_Normal,
                                                                                        this.menuBS_FULL_Gamma,
                                                                                        this.menuBS_FULL_Lognormal,
                                                                                        this.menuBS_FULL_NonParametric,
                                                                                        this.menuBS_FULL_All});
            this.menuBS_FULL.MergeOrder = 410;
            this.menuBS_FULL.Text = "Full (w/o NDs) Background Statistics";
            // 
            // menuBS_FULL_Normal
            // 
            this.menuBS_FULL_Normal.Index = 0;
            this.menuBS_FULL_Normal.MergeOrder = 411;
            this.menuBS_FULL_Normal.Text = "Normal";
            this.menuBS_FULL_Normal.Click += new System.EventHandler(this.menuBS_FULL_Normal_Click);
            // 
            // menuBS_FULL_Gamma
            // 
            this.menuBS_FULL_Gamma.Index = 1;
            this.menuBS_FULL_Gamma.MergeOrder = 412;
            this.menuBS_FULL_Gamma.Text = "Gamma";
            this.menuBS_FULL_Gamma.Click += new System.EventHandler(this.menuBS_FULL_Gamma_Click);
            // 
            // menuBS_FULL_Lognormal
            // 
            this.menuBS_FULL_Lognormal.Index = 2;
            this.menuBS_FULL_Lognormal.MergeOrder = 413;
            this.menuBS_FULL_Lognormal.Text = "Lognormal";
            this.menuBS_FULL_Lognormal.Click += new System.EventHandler(this.menuBS_FULL_Lognormal_Click);
            // 
            // menuBS_FULL_NonParametric
            // 
            this.menuBS_FULL_NonParametric.Index = 3;
            this.menuBS_FULL_NonParametric.MergeOrder = 414;
            this.menuBS_FULL_NonParametric.Text = "Non-Parametric";
            this.menuBS_FULL_NonParametric.Click += new System.EventHandler(this.menuBS_FULL_NonParametric_Click);
            // 
            // menuBS_FULL_All
            // 
            this.menuBS_FULL_All.Index = 4;
            this.menuBS_FULL_All.MergeOrder = 415;
            this.menuBS_FULL_All.Text = "All";
            this.menuBS_FULL_All.Click += new System.EventHandler(this.menuBS_FULL_All_Click);
            // 
            // menuBS_WND
            // 
            this.menuBS_WND.Index = 1;
            this.menuBS_WND.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuBS_WND_Normal,
                                                                                        this.menuBS_WND_Gamma,
                                                                                        this.menuBS_WND_Lognormal,
                                                                                        this.menuBS_WND_NonParametric,
                                                                                        this.menuBS_WND_All});
            this.menuBS_WND.MergeOrder = 420;
            this.menuBS_WND.Text = "With NDs Background Statistics";
            // 
            // menuBS_WND_Normal
            // 
            this.menuBS_WND_Normal.Index = 0;
            this.menuBS_WND_Normal.MergeOrder = 421;
            this.menuBS_WND_Normal.Text = "Normal";
            this.menuBS_WND_Normal.Click += new System.EventHandler(this.menuBS_WND_Normal_Click);
            // 
            // menuBS_WND_Gamma
            // 
            this.menuBS_WND_Gamma.Index = 1;
            this.menuBS_WND_Gamma.MergeOrder = 422;
            this.menuBS_WND_Gamma.Text = "Gamma";
            this.menuBS_WND_Gamma.Click += new System.EventHandler(this.menuBS_WND_Gamma_Click);
            // 
            // menuBS_WND_Lognormal
            // 
            this.menuBS_WND_Lognormal.Index = 2;
            this.menuBS_WND_Lognormal.MergeOrder = 423;
            this.menuBS_WND_Lognormal.Text = "Lognormal";
            this.menuBS_WND_Lognormal.Click += new System.EventHandler(this.menuBS_WND_Lognormal_Click);
            // 
            // menuBS_WND_NonParametric
            // 
            this.menuBS_WND_NonParametric.Index = 3;
            this.menuBS_WND_NonParametric.MergeOrder = 424;
            this.menuBS_WND_NonParametric.Text = "Non-Parametric";
            this.menuBS_WND_NonParametric.Click += new System.EventHandler(this.menuBS_WND_NonParametric_Click);
            // 
            // menuBS_WND_All
            // 
            this.menuBS_WND_All.Index = 4;
            this.menuBS_WND_All.MergeOrder = 425;
            this.menuBS_WND_All.Text = "All";
            this.menuBS_WND_All.Click += new System.EventHandler(this.menuBS_WND_All_Click);
            // 
            // menuBS_Normal
            // 
            this.menuBS_Normal.Index = 2;
            this.menuBS_Normal.MergeOrder = 431;
            this.menuBS_Normal.Text = "Normal";
            this.menuBS_Normal.Click += new System.EventHandler(this.menuBS_Normal_Click);
            // 
            // menuBS_Gamma
            // 
            this.menuBS_Gamma.Index = 3;
            this.menuBS_Gamma.MergeOrder = 432;
            this.menuBS_Gamma.Text = "Gamma";
            this.menuBS_Gamma.Click += new System.EventHandler(this.menuBS_Gamma_Click);
            // 
            // menuBS_Lognormal
            // 
            this.menuBS_Lognormal.Index = 4;
            this.menuBS_Lognormal.MergeOrder = 433;
            this.menuBS_Lognormal.Text = "Lognormal";
            this.menuBS_Lognormal.Click += new System.EventHandler(this.menuBS_Lognormal_Click);
            // 
            // menuBS_NonParametric
            // 
            this.menuBS_NonParametric.Index = 5;
            this.menuBS_NonParametric.MergeOrder = 434;
            this.menuBS_NonParametric.Text = "Non-Parametric";
            this.menuBS_NonParametric.Click += new System.EventHandler(this.menuBS_NonParametric_Click);
            // 
            // menuBS_All
            // 
            this.menuBS_All.Index = 6;
            this.menuBS_All.MergeOrder = 435;
            this.menuBS_All.Text = "All";
            this.menuBS_All.Click += new System.EventHandler(this.menuBS_All_Click);
            // 
            // menuUCL
            // 
            this.menuUCL.Index = 12;
            this.menuUCL.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                    this.menuUCL_FULL,
                                                                                    this.menuUCL_WND,
                                                                                    this.menuUCL_Normal,
                                                                                    this.menuUCL_Gamma,
                                                                                    this.menuUCL_Lognormal,
                                                                                    this.menuUCL_NonParametric,
                                                                                    this.menuUCL_All});
            this.menuUCL.MergeOrder = 700;
            this.menuUCL.Text = "UCL";
            // 
            // menuUCL_FULL
            // 
            this.menuUCL_FULL.Index = 0;
            this.menuUCL_FULL.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.menuUCL_FULL_Normal,
                                                                                         this.menuUCL_FULL_Gamma,
                                                                                         this.menuUCL_FULL_Lognormal,
                                                                                         this.menuUCL_FULL_NonParametric,
                                                                                         this.menuUCL_FULL_All});
            this.menuUCL_FULL.MergeOrder = 510;
            this.menuUCL_FULL.Text = "FULL";
            // 
            // menuUCL_FULL_Normal
            // 
            this.menuUCL_FULL_Normal.Index = 0;
            this.menuUCL_FULL_Normal.MergeOrder = 511;
            this.menuUCL_FULL_Normal.Text = "Normal";
            this.menuUCL_FULL_Normal.Click += new System.EventHandler(this.menuUCL_FULL_Normal_Click);
            // 
            // menuUCL_FULL_Gamma
            // 
            this.menuUCL_FULL_Gamma.Index = 1;
            this.menuUCL_FULL_Gamma.MergeOrder = 512;
            this.menuUCL_FULL_Gamma.Text = "Gamma";
            this.menuUCL_FULL_Gamma.Click += new System.EventHandler(this.menuUCL_FULL_Gamma_Click);
            // 
            // menuUCL_FULL_Lognormal
            // 
            this.menuUCL_FULL_Lognormal.Index = 2;
            this.menuUCL_FULL_Lognormal.MergeOrder = 513;
            this.menuUCL_FULL_Lognormal.Text = "Lognormal";
            this.menuUCL_FULL_Lognormal.Click += new System.EventHandler(this.menuUCL_FULL_Lognormal_Click);
            // 
            // menuUCL_FULL_NonParametric
            // 
            this.menuUCL_FULL_NonParametric.Index = 3;
            this.menuUCL_FULL_NonParametric.MergeOrder = 514;
            this.menuUCL_FULL_NonParametric.Text = "Non-Parametric";
            this.menuUCL_FULL_NonParametric.Click += new System.EventHandler(this.menuUCL_FULL_NonParametric_Click);
            // 
            // menuUCL_FULL_All
            // 
            this.menuUCL_FULL_All.Index = 4;
            this.menuUCL_FULL_All.MergeOrder = 515;
            this.menuUCL_FULL_All.Text = "All";
            this.menuUCL_FULL_All.Click += new System.EventHandler(this.menuUCL_FULL_All_Click);
            // 
            // menuUCL_WND
            // 
            this.menuUCL_WND.Index = 1;
            this.menuUCL_WND.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuUCL_WND_Normal,
                                                                                        this.menuUCL_WND_Gamma,
                                                                                        this.menuUCL_WND_Lognormal,
                                                                                        this.menuUCL_WND_Non_Parametric,
                                                                                        this.menuUCL_WND_All});
            this.menuUCL_WND.MergeOrder = 520;
            this.menuUCL_WND.Text = "With NDs";
            // 
            // menuUCL_WND_Normal
            // 
            this.menuUCL_WND_Normal.Index = 0;
            this.menuUCL_WND_Normal.MergeOrder = 521;
            this.menuUCL_WND_Normal.Text = "Normal";
            this.menuUCL_WND_Normal.Click += new System.EventHandler(this.menuUCL_WND_Normal_Click);
            // 
            // menuUCL_WND_Gamma
            // 
            this.menuUCL_WND_Gamma.Index = 1;
            this.menuUCL_WND_Gamma.MergeOrder = 522;
            this.menuUCL_WND_Gamma.Text = "Gamma";
            this.menuUCL_WND_Gamma.Click += new System.EventHandler(this.menuUCL_WND_Gamma_Click);
            // 
            // menuUCL_WND_Lognormal
            // 
            this.menuUCL_WND_Lognormal.Index = 2;
            this.menuUCL_WND_Lognormal.MergeOrder = 523;
            this.menuUCL_WND_Lognormal.Text = "Lognormal";
            this.menuUCL_WND_Lognormal.Click += new System.EventHandler(this.menuUCL_WND_Lognormal_Click);
            // 
            // menuUCL_WND_Non_Parametric
            // 
            this.menuUCL_WND_Non_Parametric.Index = 3;
            this.menuUCL_WND_Non_Parametric.MergeOrder = 524;
            this.menuUCL_WND_Non_Parametric.Text = "Non-Parametric";
            this.menuUCL_WND_Non_Parametric.Click += new System.EventHandler(this.menuUCL_WND_Non_Parametric_Click);
            // 
            // menuUCL_WND_All
            // 
            this.menuUCL_WND_All.Index = 4;
            this.menuUCL_WND_All.MergeOrder = 525;
            this.menuUCL_WND_All.Text = "All";
            this.menuUCL_WND_All.Click += new System.EventHandler(this.menuUCL_WND_All_Click);
            // 
            // menuUCL_Normal
            // 
            this.menuUCL_Normal.Index = 2;
            this.menuUCL_Normal.MergeOrder = 531;
            this.menuUCL_Normal.Text = "Normal";
            this.menuUCL_Normal.Click += new System.EventHandler(this.menuUCL_Normal_Click);
            // 
            // menuUCL_Gamma
            // 
            this.menuUCL_Gamma.Index = 3;
            this.menuUCL_Gamma.MergeOrder = 532;
            this.menuUCL_Gamma.Text = "Gamma";
            this.menuUCL_Gamma.Click += new System.EventHandler(this.menuUCL_Gamma_Click);
            // 
            // menuUCL_Lognormal
            // 
            this.menuUCL_Lognormal.Index = 4;
            this.menuUCL_Lognormal.MergeOrder = 533;
            this.menuUCL_Lognormal.Text = "Lognormal";
            this.menuUCL_Lognormal.Click += new System.EventHandler(this.menuUCL_Lognormal_Click);
            // 
            // menuUCL_NonParametric
            // 
            this.menuUCL_NonParametric.Index = 5;
            this.menuUCL_NonParametric.MergeOrder = 534;
            this.menuUCL_NonParametric.Text = "Non-Parametric";
            this.menuUCL_NonParametric.Click += new System.EventHandler(this.menuUCL_NonParametric_Click);
            // 
            // menuUCL_All
            // 
            this.menuUCL_All.Index = 6;
            this.menuUCL_All.MergeOrder = 535;
            this.menuUCL_All.Text = "All";
            this.menuUCL_All.Click += new System.EventHandler(this.menuUCL_All_Click);
            // 
            // fpSpread1
            // 
            this.fpSpread1.ContextMenu = this.contextMenu1;
            this.fpSpread1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpSpread1.Location = new System.Drawing.Point(0, 0);
            this.fpSpread1.Name = "fpSpread1";
            this.fpSpread1.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
                                                                                   this.fpSpread1_Sheet1});
            this.fpSpread1.Size = new System.Drawing.Size(792, 333);
            this.fpSpread1.TabIndex = 0;
            this.fpSpread1.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.fpSpread1_Change);
            this.fpSpread1.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.fpSpread1_CellClick);
            // 
            // fpSpread1_Sheet1
            // 
            this.fpSpread1_Sheet1.Reset();
            this.fpSpread1_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.fpSpread1_Sheet1.ColumnCount = 256;
            this.fpSpread1_Sheet1.ColumnHeader.RowCount = 2;
            this.fpSpread1_Sheet1.RowCount = 65536;
            this.fpSpread1_Sheet1.ColumnHeader.AutoText = FarPoint.Win.Spread.HeaderAutoText.Blank;
            this.fpSpread1_Sheet1.ColumnHeader.AutoTextIndex = 0;
            this.fpSpread1_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpSpread1_Sheet1.SheetName = "Sheet1";
            this.fpSpread1_Sheet1.StartingColumnNumber = 0;
            this.fpSpread1_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // menuHT_TS_Full_Parametric
            // 
            this.menuHT_TS_Full_Parametric.Index = -1;
            this.menuHT_TS_Full_Parametric.MergeOrder = 362;
            this.menuHT_TS_Full_Parametric.Text = "Parametric";
            this.menuHT_TS_Full_Parametric.Click += new System.EventHandler(this.menuHT_TS_Full_T_TEST_Click);
            // 
            // menuTrendTestTimeSeriesDataOnly
            // 
            this.menuTrendTestTimeSeriesDataOnly.Index = 0;
            this.menuTrendTestTimeSeriesDataOnly.MergeOrder = 418;
            this.menuTrendTestTimeSeriesDataOnly.Text = "Data Only";
            this.menuTrendTestTimeSeriesDataOnly.Click += new System.EventHandler(this.menuTrendTestTimeSeriesDataOnly_Click);
            // 
            // menuTrendTestTimeSeriesEventAndData
            // 
            this.menuTrendTestTimeSeriesEventAndData.Index = 1;
            this.menuTrendTestTimeSeriesEventAndData.MergeOrder = 419;
            this.menuTrendTestTimeSeriesEventAndData.Text = "Event/Data";
            this.menuTrendTestTimeSeriesEventAndData.Click += new System.EventHandler(this.menuTrendTestTimeSeriesEventAndData_Click);
            // 
            // Worksheet
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 333);
            this.Controls.Add(this.fpSpread1);
            this.Menu = this.mainMenu1;
            this.Name = "Worksheet";
            this.Text = "Worksheet";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Worksheet_Closing);
            this.Closed += new System.EventHandler(this.Worksheet_Closed);
            this.Activated += new System.EventHandler(this.Worksheet_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1_Sheet1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
