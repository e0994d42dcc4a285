/*
 * Keeps the worksheet window's menu in step with what the sheet holds, and handles its file,
 * clipboard, print, Excel import and export, and some statistics and Q-Q plot commands. Activation
 * and cell clicks call Update_Worksheet_Menu, which asks the data layer `dal` whether the sheet is
 * empty or has ND columns, applies one of three menu layouts, and then copies the resulting menu
 * state onto the merged copies the main window shows. The statistics handlers follow one path:
 * refuse an empty sheet, ask the user for a column selection, read the chosen columns through
 * dal.GetData, and pass each series to statsLibOutputF, which writes to an Output window or feeds
 * a Graph window. Closing asks to save when wioh reports changes, and removes this window's entry
 * from the parent's list view. `dal` is rebuilt whenever a file loads, so later checks and reads
 * see the loaded sheet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ChartFX.WinForms;

using FarPoint.Win.Spread;

using BlockA;
using BlockC;


namespace CyriRel
{
	public partial class Worksheet : Form
	{
	    #region Private Methods

		/// <summary>
		/// Runs each time this window becomes active, so the menus shown match this sheet's current
		/// contents.
		/// </summary>
		private void Worksheet_Activated(object sender, EventArgs e)
		{
			Update_Worksheet_Menu();
		}
		/// <summary>
		/// A cell click also refreshes the menu, so edits that fill or clear the sheet or its ND
		/// columns show up in the menu after the next click.
		/// </summary>
		private void fpSpread1_CellClick(object sender, CellClickEventArgs e)
		{
			Update_Worksheet_Menu();
		}
        /// <summary>
        /// This function updates the worksheet menu after some events were triggered.
        /// For example: Cell click event in the worksheet.
        /// </summary>
        public void Update_Worksheet_Menu()
        {
            // The try/finally makes every early return below still run Copy_Menu_State, so the
            // merged copies get exactly the state the chosen layout method has just set.
            try {
            // The order of tests matters: an empty sheet gets the empty layout and never reaches
            // hasDetData; a sheet with data gets the ND layout if hasDetData is true and the plain
            // layout otherwise.
            if (this.dal.isWorksheetEmpty(true))
            {
                Worksheet_Empty_Menu();
                return;
            }
            if (this.dal.hasDetData(true))
            {
                Worksheet_WithNDs_Menu();
                return;
            }
            Worksheet_NoNDs_Menu();
            return;
            } finally {
                // This form's own menu is the source, with childMenu true, because it is the
                // child's part of the merge.
                Copy_Menu_State(this.Menu, this, true);
            }
        }
        /// <summary>
        /// The main window shows a merged copy of its own menu and the child's (under Mono, another copy
        /// while the child is maximized). Under Mono those copies do not follow later changes of Text,
        /// Checked, Enabled and Visible, so the state of source, the child's menu (childMenu) or the main
        /// window's, is copied onto them.
        /// </summary>
        internal static void Copy_Menu_State(Menu source, Form child, bool childMenu)
        {
            // First the merged menu the child form exposes through MergedMenu is brought up to
            // date.
            Copy_Menu_State(source, child.MergedMenu, childMenu);
            // WindowManager is a non-public Form property read by reflection; when the property
            // does not exist GetProperty yields null, the ?. chain gives a null manager, and the
            // next call then does nothing.
            object manager = typeof(Form).GetProperty("WindowManager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(child, null);
            // MaximizedMenu is also looked up by name; a missing property, a null value or a value
            // that is not a Menu all become null through ?. and as, and the overload returns at
            // once.
            Copy_Menu_State(source, manager?.GetType().GetProperty("MaximizedMenu")?.GetValue(manager, null) as Menu, childMenu);
        }
        /// <summary>
        /// Items are matched as they were merged, by MergeOrder and MergeType; of the items that share
        /// both, the main window's come first and the child's last, each in its own order.
        /// </summary>
        private static void Copy_Menu_State(Menu source, Menu merged, bool childMenu)
        {
            // Nothing is copied when either menu is missing, or when the merged menu is the source
            // itself, since its items already hold their own state.
            if (source == null || merged == null || source == merged)
                return;
            // Each source item is matched to one item of the merged menu and its state copied onto
            // it.
            for (int i = 0; i < source.MenuItems.Count; i++)
            {
                MenuItem item = source.MenuItems[i];
                // skip counts the source items with the same MergeOrder and MergeType that the
                // scan below meets before this one: later items for a child menu, earlier ones for
                // the main menu. Example: child items A and B share a key; for A, B is later, so
                // skip is 1.
                int skip = 0;
                for (int j = 0; j < source.MenuItems.Count; j++)
                    if ((childMenu ? j > i : j < i) && Merged_Alike(source.MenuItems[j], item)) skip++;
                for (int k = 0; k < merged.MenuItems.Count; k++)
                {
                    // For a child menu the merged items are scanned from the end, since the
                    // child's items sit after the main window's; for the main menu the scan runs
                    // from the start.
                    MenuItem copy = merged.MenuItems[childMenu ? merged.MenuItems.Count - 1 - k : k];
                    // Items with another key are passed over without using up skip. For matching
                    // items the postfix decrement tests the old value: with skip 1 the first match
                    // sees 1 > 0 and is passed, the second sees 0 > 0 and is the copy.
                    if (!Merged_Alike(copy, item) || skip-- > 0)
                        continue;
                    // When the merged menu holds this very MenuItem object there is nothing to
                    // copy, but the scan still stops at it.
                    if (copy != item)
                    {
                        // Enabled, Visible and Checked are copied on every match, whatever the
                        // merge type.
                        copy.Enabled = item.Enabled;
                        copy.Visible = item.Visible;
                        copy.Checked = item.Checked;
                        // an item merged into another keeps that one's text ("File" into "&File")
                        if (item.MergeType != MenuMerge.MergeItems && copy.Text != item.Text)
                            copy.Text = item.Text;
                        // Submenus are matched the same way, with the same childMenu flag, so
                        // nested items follow the same ordering rule.
                        Copy_Menu_State(item, copy, childMenu);
                    }
                    // Stopping at the first accepted match means each source item updates at most
                    // one merged item.
                    break;
                }
            }
        }
        /// <summary>
        /// Two items count as merge partners when both MergeOrder and MergeType agree; their text
        /// is not compared, which is why the skip count is needed to tell apart items with equal
        /// keys.
        /// </summary>
        private static bool Merged_Alike(MenuItem a, MenuItem b)
        {
            return a.MergeOrder == b.MergeOrder && a.MergeType == b.MergeType;
        }
        /// <summary>
        /// Update worksheet menu when worksheet is empty
        /// </summary>
        private void Worksheet_Empty_Menu()
        {
            // In the empty layout only import is offered and export is hidden.
            this.menuImportExcel.Visible = true;
            this.menuExportExcel.Visible = false;

            // The analysis menus are disabled but not hidden, and their sub-entries keep whatever
            // visibility the last layout gave them.
            this.menuSS.Enabled = false;
            this.menuROS.Enabled = false;
            this.menuGraph.Enabled = false;
            this.menuOT.Enabled = false;
            this.menuGOF.Enabled = false;
            this.menuHT.Enabled = false;
            this.menuANOVA.Enabled = false;
            this.menuTrendTests.Enabled = false;
            this.menuBS.Enabled = false;
            this.menuUCL.Enabled = false;

        }
        /// <summary>
        /// Loads menu when worksheet has valid ND columns
        /// </summary>
        private void Worksheet_WithNDs_Menu()
        {
                // With ND columns, import is hidden and export shown; the analysis menus are shown
                // and enabled, their Full and WND entries shown, and the single-method entries
                // hidden.
                this.menuImportExcel.Visible = false;
                this.menuExportExcel.Visible = true;

                // -- Summary Statistics

                this.menuSS.Visible = true;
                this.menuSS.Enabled = true;

                this.menuSS_Full.Visible = true;
                this.menuSS_WND.Visible = true;

                // Entries that belong to the other layout are hidden here and shown there, so a
                // sheet never shows both sets at once.
                this.menuSS_Raw_Statistics.Visible = false;
                this.menuSS_Log_Transformed.Visible = false;


                // -- ROS ----

                this.menuROS.Visible = true;
                // ROS is enabled only in this layout; without ND data it stays visible but
                // disabled.
                this.menuROS.Enabled = true;

                // -- Graph ----

                this.menuGraph.Visible = true;
                this.menuGraph.Enabled = true;

                this.menuBoxPlot.Visible = true;
                // The box plot and multi Q-Q entries are shown and their NoNDs variants hidden;
                // the other layout swaps the two.
                this.menuG_BoxPlot_NoNDs.Visible = false;

                this.menuMultiQQ.Visible = true;
                this.menuG_MultiQQ_NoNDs.Visible = false;
                
                // -- Outlier Test
                this.menuOT.Visible = true;
                this.menuOT.Enabled = true;

                this.menuOT_Full.Visible = true;
                this.menuOT_WND.Visible = true;

                // The outlier menu offers only its Full and WND entries here; menuOT_Test is
                // hidden.
                this.menuOT_Test.Visible = false;
   
                // -- GOF
                
                this.menuGOF.Visible = true;
                this.menuGOF.Enabled = true;

                this.menuGOF_FULL.Visible = true;
                this.menuGOF_WND.Visible = true;

                // The GOF single-method entries are hidden, so GOF work goes through the Full and
                // WND entries.
                this.menuGOF_Normal.Visible = false;
                this.menuGOF_Gamma.Visible = false;
                this.menuGOF_Lognormal.Visible = false;
                this.menuGOF_Stats.Visible = false;

                // -- HT

                this.menuHT.Visible = true;
                this.menuHT.Enabled = true;

                this.menuHT_SS_Full.Visible = true;
                this.menuHT_SS_WND.Visible = true;

                // Both hypothesis-test groups are switched the same way: the SS and TS Full and
                // WND entries shown, their single-test entries hidden.
                this.menuHT_SS_T_Test.Visible = false;
                this.menuHT_SS_Proportion.Visible = false;
                this.menuHT_SS_Sign.Visible = false;
                this.menuHT_SS_WSR.Visible = false;

                this.menuHT_TS_Full.Visible = true;
                this.menuHT_TS_WND.Visible = true;

                this.menuHT_TS_T_Test.Visible = false;
                this.menuHT_TS_WMW.Visible = false;
                this.menuHT_TS_Quantile.Visible = false;

                // -- ANOVA, Trend Test, BS, and UCL

                this.menuANOVA.Visible = true;
                this.menuANOVA.Enabled = true;

                this.menuTrendTests.Visible = true;
                this.menuTrendTests.Enabled = true;

                this.menuBS.Visible = true;
                this.menuBS.Enabled = true;

                this.menuBS_FULL.Visible = true;
                this.menuBS_WND.Visible = true;

                // Bootstrap and UCL follow the same pattern: Full and WND shown, each method entry
                // and All hidden.
                this.menuBS_Normal.Visible = false;
                this.menuBS_Gamma.Visible = false;
                this.menuBS_Lognormal.Visible = false;
                this.menuBS_NonParametric.Visible = false;
                this.menuBS_All.Visible = false;


                this.menuUCL.Visible = true;
                this.menuUCL.Enabled = true;

                this.menuUCL_FULL.Visible = true;
                this.menuUCL_WND.Visible = true;

                this.menuUCL_Normal.Visible = false;
                this.menuUCL_Gamma.Visible = false;
                this.menuUCL_Lognormal.Visible = false;
                this.menuUCL_NonParametric.Visible = false;
                this.menuUCL_All.Visible = false;
        }

        /// <summary>
        /// Loads menu when worksheet does not have valid ND columns
        /// </summary>
        private void Worksheet_NoNDs_Menu()
        {

                // Without ND columns the layout mirrors the ND layout: each Full and WND entry is
                // hidden and each single-method entry shown.
                this.menuImportExcel.Visible = false;
                this.menuExportExcel.Visible = true;

                // -- Summary Statistics

                this.menuSS.Visible = true;
                this.menuSS.Enabled = true;

                this.menuSS_Full.Visible = false;
                this.menuSS_WND.Visible = false;

                this.menuSS_Raw_Statistics.Visible = true;
                this.menuSS_Log_Transformed.Visible = true;


                // -- ROS ----

                this.menuROS.Visible = true;
                // ROS stays in view but cannot be chosen when the sheet has no ND data.
                this.menuROS.Enabled = false;

                // -- Graph ----

                this.menuGraph.Visible = true;
                this.menuGraph.Enabled = true;

                // Here the NoNDs variants of box plot and multi Q-Q are shown and the ND versions
                // hidden.
                this.menuBoxPlot.Visible = false;
                this.menuG_BoxPlot_NoNDs.Visible = true;


                this.menuMultiQQ.Visible = false;
                this.menuG_MultiQQ_NoNDs.Visible = true;

               
                // -- Outlier Test
                this.menuOT.Visible = true;
                this.menuOT.Enabled = true;

                this.menuOT_Full.Visible = false;
                this.menuOT_WND.Visible = false;

                // Only the single outlier test entry is offered in this layout.
                this.menuOT_Test.Visible = true;
   
                // -- GOF
                
                this.menuGOF.Visible = true;
                this.menuGOF.Enabled = true;

                this.menuGOF_FULL.Visible = false;
                this.menuGOF_WND.Visible = false;

                // The four GOF entries become directly reachable, and the same holds for the SS
                // and TS test entries below.
                this.menuGOF_Normal.Visible = true;
                this.menuGOF_Gamma.Visible = true;
                this.menuGOF_Lognormal.Visible = true;
                this.menuGOF_Stats.Visible = true;

                // -- HT

                this.menuHT.Visible = true;
                this.menuHT.Enabled = true;

                this.menuHT_SS_Full.Visible = false;
                this.menuHT_SS_WND.Visible = false;

                this.menuHT_SS_T_Test.Visible = true;
                this.menuHT_SS_Proportion.Visible = true;
                this.menuHT_SS_Sign.Visible = true;
                this.menuHT_SS_WSR.Visible = true;

                this.menuHT_TS_Full.Visible = false;
                this.menuHT_TS_WND.Visible = false;

                this.menuHT_TS_T_Test.Visible = true;
                this.menuHT_TS_WMW.Visible = true;
                this.menuHT_TS_Quantile.Visible = true;

                // -- ANOVA, Trend Test, BS, and UCL

                this.menuANOVA.Visible = true;
                this.menuANOVA.Enabled = true;

                this.menuTrendTests.Visible = true;
                this.menuTrendTests.Enabled = true;

                this.menuBS.Visible = true;
                this.menuBS.Enabled = true;

                this.menuBS_FULL.Visible = false;
                this.menuBS_WND.Visible = false;

                // Bootstrap and UCL show their per-method entries and All, with Full and WND
                // hidden.
                this.menuBS_Normal.Visible = true;
                this.menuBS_Gamma.Visible = true;
                this.menuBS_Lognormal.Visible = true;
                this.menuBS_NonParametric.Visible = true;
                this.menuBS_All.Visible = true;


                this.menuUCL.Visible = true;
                this.menuUCL.Enabled = true;

                this.menuUCL_FULL.Visible = false;
                this.menuUCL_WND.Visible = false;

                this.menuUCL_Normal.Visible = true;
                this.menuUCL_Gamma.Visible = true;
                this.menuUCL_Lognormal.Visible = true;
                this.menuUCL_NonParametric.Visible = true;
                this.menuUCL_All.Visible = true;

        }

		/// <summary>
		/// Close raises the Closing event, so the save prompt below can still stop it.
		/// </summary>
		private void menuClose_Click(object sender, EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// The parent list view is reached by casting MdiParent to CyriRelForm in each branch, so
		/// this handler needs the window to be an MDI child of that form.
		/// </summary>
		private void Worksheet_Closing(object sender, CancelEventArgs e)
		{
			// When the user cancels or the save fails, closing is stopped and the list entry stays.
			// In every other path this window's entry is removed from the parent's list view.
			if (wioh.isModified)
			{
				DialogResult result;
				// The prompt uses productName as its caption and offers Yes, No and Cancel.
				result = MessageBox.Show("Do you want to save the changes you made to this worksheet?",this.productName, MessageBoxButtons.YesNoCancel);
				switch(result)
				{
					case DialogResult.Cancel:
						e.Cancel = true;
						return;
					case DialogResult.Yes:
						// The list entry is removed only when the save succeeds; otherwise closing
						// is stopped so the changes are kept.
						if (!wioh.WorksheetSaveFile())
						{
							e.Cancel = true;
							return;
						}
						// The search stops at the first list entry whose Tag is this window, so
						// only one entry is removed.
						foreach (ListViewItem item in ((CyriRelForm)this.MdiParent).listView1.Items)
						{
							if (item.Tag == this)
							{
								((CyriRelForm) this.MdiParent).listView1.Items.Remove((ListViewItem) item);
								break;
							}
						}
						break;
					// No closes without saving and drops the list entry, so the unsaved changes
					// are lost.
					case DialogResult.No:
						foreach (ListViewItem item in ((CyriRelForm)this.MdiParent).listView1.Items)
						{
							if (item.Tag == this)
							{
								((CyriRelForm) this.MdiParent).listView1.Items.Remove((ListViewItem) item);
								break;
							}
						}
						break;
				}
			}
			else
			{
				// An unmodified worksheet closes without a prompt and its entry is removed the
				// same way.
				foreach (ListViewItem item in ((CyriRelForm)this.MdiParent).listView1.Items)
				{
					if (item.Tag == this)
					{
						((CyriRelForm) this.MdiParent).listView1.Items.Remove((ListViewItem) item);
						break;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// On a successful load the title becomes the file name and dal is rebuilt over the first
		/// sheet, so menu checks and data reads see the loaded data; on failure both are left as
		/// they were and false is returned.
		/// </summary>
		public bool WorkSheetLoadFile(string fileName)
		{
			bool temp = wioh.WorkSheetLoadFile(fileName);
			if (temp == true)
			{
				this.Text = wioh.FileName;
				dal = new BlockA.DataAccessLayer(fpSpread1.Sheets[0]);
			}
			return temp;
		}
		/// <summary>
		/// Only the stored name and the window title change; nothing is read or written.
		/// </summary>
		public void SetFileName(string filename)
		{
			wioh.FileName = filename;
			Text = filename;
		}
		/// <summary>
		/// The list view entry text is set from this value when the file name views are updated.
		/// </summary>
		override public string ToString()
		{
			return wioh.GetJustFileName();
		}

		/// <summary>
		/// Logs the stored file name after the window has closed.
		/// </summary>
		private void Worksheet_Closed(object sender, EventArgs e)
		{
			LogMessage.LogInformation(wioh.FileName + " closed!");
		}
        /// <summary>
        /// Opens HeaderNameBox modally with wh; the call blocks until that dialog closes.
        /// </summary>
        private void menuHeaderName_Click(object sender, EventArgs e)
        {
            HeaderNameBox hnb = new HeaderNameBox(wh);
            hnb.ShowDialog();
        }
		/// <summary>
		/// Cut, copy and paste all act on fpSpread1_Sheet1 and the system clipboard.
		/// </summary>
		private void menuCut_Click(object sender, System.EventArgs e)
		{
			fpSpread1_Sheet1.ClipboardCut();
		}

		private void menuCopy_Click(object sender, System.EventArgs e)
		{
			fpSpread1_Sheet1.ClipboardCopy();
		}

		private void menuPaste_Click(object sender, System.EventArgs e)
		{
			fpSpread1_Sheet1.ClipboardPaste();
		}

		/// <summary>
		/// Any cell change marks the worksheet as modified, which makes Closing ask about saving.
		/// </summary>
		private void fpSpread1_Change(object sender, ChangeEventArgs e)
		{
			wioh.isModified = true;
		}

		/// <summary>
		/// The title and list entry are refreshed only when the save reports success.
		/// </summary>
		private void menuSave_Click(object sender, System.EventArgs e)
		{
			if (wioh.WorksheetSaveFile())
			{
				UpdateWorksheetFilenameViews();
			}
		}

		/// <summary>
		/// Same as Save, after the Save As dialog; a cancelled or failed save leaves the views as
		/// they were.
		/// </summary>
		private void menuSaveAs_Click(object sender, System.EventArgs e)
		{
			if (wioh.WorkSheetSaveAsFileDialog())
			{
				UpdateWorksheetFilenameViews();
			}
		}
		/// <summary>
		/// Refreshes the window title and the text of the parent list's first selected entry,
		/// taking that entry to be this window's; the list needs at least one selected entry for
		/// SelectedItems[0].
		/// </summary>
		public void UpdateWorksheetFilenameViews()
		{
			// Nothing is refreshed while no file name is set.
			if (wioh.FileName != null)
			{
				this.Text = wioh.FileName;
				ListViewItem temp = ((CyriRelForm)this.MdiParent).listView1.SelectedItems[0];
				temp.Text = ToString();
				((CyriRelForm)this.MdiParent).listView1.Select();
			}
		}
	
		/// <summary>
		/// Excel import is allowed only into an empty sheet; a non-empty sheet logs an error and a
		/// failed import gives false with no extra message.
		/// </summary>
		public bool LoadExcel(string fileName)
		{
			if (dal.isWorksheetEmpty(true))
			{
				if (wioh.ImportFromExcelFile(fileName))
				{	
					return true;
				}
			}
			else
			{
				LogMessage.LogError("Worksheet must be empty. First open a new worksheet and then import the excel file.");
			}
			return false;
		}
        /// <summary>
        /// Like LoadExcel but for one sheet index; when refused, sheetName is set to an empty
        /// string so the out parameter is assigned on each path.
        /// </summary>
        public bool ImportExcel(int sheet, string fileName, out string sheetName)
		{
			if (dal.isWorksheetEmpty(true))
			{
                return wioh.ImportFromExcelFile(sheet, fileName, out sheetName);
			}
			else
			{
                sheetName = "";
				LogMessage.LogError("Worksheet must be empty. First open a new worksheet and then import the excel file.");
			}
			return false;
		}

		/// <summary>
		/// The file dialog is opened only for an empty sheet; otherwise the same error as LoadExcel
		/// is logged.
		/// </summary>
		private void menuImportExcel_Click(object sender, EventArgs e)
		{
			if (dal.isWorksheetEmpty(true))
			{
				wioh.WorkSheetLoadExcelFileDialog();
				return;
			}
			else
			{
				LogMessage.LogError("Worksheet must be empty. First open a new worksheet and then import the excel file.");
			}
		}
		/// <summary>
		/// Export has no emptiness check here; in the empty layout its menu entry is hidden.
		/// </summary>
		private void menuExportExcel_Click(object sender, EventArgs e)
		{
			wioh.WorkSheelSaveAsExcelFileDialog();
		}


		/// <summary>
		/// Preview stays set on PrintInfo, so each print handler sets it before calling PrintSheet
		/// on sheet 0: false here prints directly.
		/// </summary>
		private void menuPrint_Click(object sender, EventArgs e)
		{
			fpSpread1_Sheet1.PrintInfo.Preview = false;
			fpSpread1.PrintSheet(0);
		}

		/// <summary>
		/// true shows a print preview of sheet 0 instead of printing.
		/// </summary>
		private void menuPrintPreview_Click(object sender, EventArgs e)
		{
			fpSpread1_Sheet1.PrintInfo.Preview = true;
			fpSpread1.PrintSheet(0);
		}

		private void menuUndo_Click(object sender, EventArgs e)
		{
		}

        /// <summary>
        /// Both the plain and the Full menu entries run the same raw statistics routine.
        /// </summary>
        private void menuSS_Raw_Statistics_Click(object sender, EventArgs e)
        {
            SS_Raw_Statistics();
        }
        private void menuSS_FULL_Raw_Statistics_Click(object sender, EventArgs e)
        {
            SS_Raw_Statistics();
        }
        /// <summary>
        /// Produces two tables in one Output window: a statistics table and then a percentile
        /// table, each a header for all series followed by one body per series.
        /// </summary>
        private void SS_Raw_Statistics()
        {
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }
            // A null selection ends the command with no window and no log entry.
            ISelectedData sd = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.NONE);
            if (sd != null)
            {
                Output o = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "Full_Raw_Stats");
                IOutputFormatter ioF = (IOutputFormatter)o;
                string filename = this.wioh.FileName;
                int[] selectedColsIndices = sd.GetXSelectedColIndices();
                object[] data;
                string[] varName;
                string[] grName = null;
                string header = "";
                int grColIndex = sd.GetGroupColVar();
                // GetData fills data, varName and grName so that entry i of each describes the
                // same series; with a group column set, a column can yield more than one series.
                this.dal.GetData(selectedColsIndices, grColIndex, out data, out varName, out grName, true);
                int totalColumns = data.Length;
                // The header is told how many series follow, since it is written before any body.
                this.statsLibOutputF.menuSS_FULL_Raw_Statistics_Header(totalColumns, filename, ioF);
                for (int i = 0; i < data.Length; i++)
                {
                    double[] obsArray = (double[])data[i];
                    // grColIndex -1 means no group column, and the parentheses are left out. With
                    // a group column, variable "X" and group "A" give the label "X (A)".
                    header = varName[i] + (grColIndex == -1 ? "" : " (") + grName[i] + (grColIndex == -1 ? "" : ")");
                    this.statsLibOutputF.menuSS_FULL_Raw_Statistics_Body(obsArray, header, ioF, this.varValTable);
                }
                // The second pass reads the same series again to build the percentile table below
                // the statistics table.
                this.statsLibOutputF.menuSS_FULL_Raw_Percentile_Header(totalColumns, filename, ioF);
                for (int i = 0; i < data.Length; i++)
                {
                    double[] obsArray = (double[])data[i];
                    header = varName[i] + (grColIndex == -1 ? "" : " (") + grName[i] + (grColIndex == -1 ? "" : ")");
                    this.statsLibOutputF.menuSS_FULL_Raw_Percentile_Body(obsArray, header, ioF, this.varValTable);
                }
                // The window is shown only after both tables are complete.
                o.Show();
                LogMessage.LogInformation("Generated results!");
            }
        }
        /// <summary>
        /// Both entries run the same log-transformed routine.
        /// </summary>
        private void menuSS_Log_Transformed_Click(object sender, EventArgs e)
        {
            SS_Log_Transformed();
        }
        private void menuSS_FULL_Log_Transformed_Click(object sender, EventArgs e)
        {
            SS_Log_Transformed();
        }
        /// <summary>
        /// Same flow as SS_Raw_Statistics with the log-transformed header and body routines and its
        /// own window name.
        /// </summary>
        private void SS_Log_Transformed()
        {
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }
            ISelectedData sd = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.NONE);
            if (sd != null)
            {
                Output o = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "Full_Log_Stats");
                IOutputFormatter ioF = (IOutputFormatter)o;
                string filename = this.wioh.FileName;
                int[] selectedColsIndices = sd.GetXSelectedColIndices();
                object[] data;
                string[] varName;
                string[] grName = null;
                string header = "";
                int grColIndex = sd.GetGroupColVar();
                this.dal.GetData(selectedColsIndices, grColIndex, out data, out varName, out grName, true);
                int totalColumns = data.Length;
                this.statsLibOutputF.menuSS_FULL_Log_Transformed_Header(totalColumns, filename, ioF);
                for (int i = 0; i < data.Length; i++)
                {
                    double[] obsArray = (double[])data[i];
                    header = varName[i] + (grColIndex == -1 ? "" : " (") + grName[i] + (grColIndex == -1 ? "" : ")");
                    this.statsLibOutputF.menuSS_FULL_Log_Transformed_Body(obsArray, header, ioF, this.varValTable);
                }
                this.statsLibOutputF.menuSS_FULL_Log_Transformed_Percentile_Header(totalColumns, filename, ioF);
                for (int i = 0; i < data.Length; i++)
                {
                    double[] obsArray = (double[])data[i];
                    header = varName[i] + (grColIndex == -1 ? "" : " (") + grName[i] + (grColIndex == -1 ? "" : ")");
                    this.statsLibOutputF.menuSS_FULL_Log_Transformed_Percentile_Body(obsArray, header, ioF, this.varValTable);
                }
                o.Show();
                LogMessage.LogInformation("Generated results!");
            }
        }

        /// <summary>
        /// Raw statistics that take ND columns into account; it needs both a non-empty sheet and ND
        /// data.
        /// </summary>
        private void menuSS_WND_Raw_Statistics_Click(object sender, EventArgs e)
        {
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }
            // The ND check comes before the selection dialog, so the user is not asked to choose
            // columns when there are no ND columns.
            if (!dal.hasDetData(true))
            {
                LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }
            // The detects form is used here, so the selection also carries ND column indices.
            ISelectedData sd = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.NONE);
            if (sd != null)
            {
                Output o = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "WND_Raw_Stats");
                IOutputFormatter ioF = (IOutputFormatter)o;
                string filename = this.wioh.FileName;
                int[] selectedColsIndices = sd.GetXSelectedColIndices();
                int[] selectedNDColsIndices = sd.GetDetectColIndices();
                object[] data;
                object[] ndata;
                string[] varName;
                string[] grName = null;
                string header = "";
                int grColIndex = sd.GetGroupColVar();
                // This GetData overload also fills ndata; ndata[i] is passed as the ND series for
                // data[i].
                this.dal.GetData(selectedColsIndices, selectedNDColsIndices, grColIndex, out data, out ndata, out varName, out grName, true);
                int totalColumns = data.Length;
                this.statsLibOutputF.menuSS_WND_Raw_Statistics_Header(totalColumns, filename, ioF);
                for (int i = 0; i < data.Length; i++)
                {
                    double[] obsArray = (double[])data[i];
                    double[] obsNDArray = (double[])ndata[i];
                    header = varName[i] + (grColIndex == -1 ? "" : " (") + grName[i] + (grColIndex == -1 ? "" : ")");
                    // Each body gets the values and their ND array together, with the same label
                    // rule as above.
                    this.statsLibOutputF.menuSS_WND_Raw_Statistics_Body(obsArray, obsNDArray, header, ioF, this.varValTable);
                }
                o.Show();
                LogMessage.LogInformation("Generated results!");
            }
        }
        /// <summary>
        /// Same checks and flow as the WND raw statistics, with the log-transformed output
        /// routines.
        /// </summary>
        private void menuSS_WND_Log_Transformed_Click(object sender, EventArgs e)
        {
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }
            if (!dal.hasDetData(true))
            {
                LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }
            ISelectedData sd = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.NONE);
            if (sd != null)
            {
                Output o = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "WND_Log_Stats");
                IOutputFormatter ioF = (IOutputFormatter)o;
                string filename = this.wioh.FileName;
                int[] selectedColsIndices = sd.GetXSelectedColIndices();
                int[] selectedNDColsIndices = sd.GetDetectColIndices();
                object[] data;
                object[] ndata;
                string[] varName;
                string[] grName = null;
                string header = "";
                int grColIndex = sd.GetGroupColVar();
                this.dal.GetData(selectedColsIndices, selectedNDColsIndices, grColIndex, out data, out ndata, out varName, out grName, true);
                int totalColumns = data.Length;
                this.statsLibOutputF.menuSS_WND_Log_Transformed_Header(totalColumns, filename, ioF);
                for (int i = 0; i < data.Length; i++)
                {
                    double[] obsArray = (double[])data[i];
                    double[] obsNDArray = (double[])ndata[i];
                    header = varName[i] + (grColIndex == -1 ? "" : " (") + grName[i] + (grColIndex == -1 ? "" : ")");
                    this.statsLibOutputF.menuSS_WND_Log_Transformed_Body(obsArray, obsNDArray, header, ioF, this.varValTable);
                }
                o.Show();
                LogMessage.LogInformation("Generated results!");
            }
        }



		
		// -- GOF NORMAL (NO NDs) 
		private void menuGOF_Normal_Click(object sender, EventArgs e)
		{
			// Both Normal GOF entries lead to the same routine.
			GOF_Normal_NoNDs();
		}
		private void menuGOF_FULL_Normal_Click(object sender, EventArgs e)
		{
			GOF_Normal_NoNDs();
		}
		/// <summary>
		/// After a non-empty sheet and a selection, the flag b_GOF_FULL_NORMAL_GRP_FLAG in
		/// varValTable chooses one overlaid chart or one chart per series.
		/// </summary>
		private void GOF_Normal_NoNDs()
		{
			if (dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			ISelectedData sd = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM,GUITYPE.GOF_FULL_Normal);
			if (sd == null)
			{
				return;
			}
			// The flag is read only after the selection dialog has closed.
			bool isOverlayPlot = (bool)this.varValTable[VAR.b_GOF_FULL_NORMAL_GRP_FLAG];
            try
            {
            if ( isOverlayPlot )
            {
                menuGOF_FULL_Normal_Group(sd);
            }
            else
            {
                menuGOF_FULL_Normal_Individual(sd);

            }
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                // A LicenseException from either drawing path is handed to Graph.Refused with this
                // form instead of propagating.
                Graph.Refused(this, ex);
            }
        }
        /// <summary>
        /// Puts every usable series on one chart in a window named NormQQ_Group.
        /// </summary>
        private void menuGOF_FULL_Normal_Group(ISelectedData selectedData)
        {
            // isOverlayPlot starts false and turns true once a series with index above zero is
            // processed, which switches the title to its plural form.
            bool isOverlayPlot = false;
            bool varBW = (bool)this.varValTable[VAR.b_GOF_FULL_NORMAL_BW_FLAG];
            bool lineRegress = (bool)this.varValTable[VAR.b_GOF_FULL_NORMAL_REGRESS_LINE];

            string header = "";
            // -- Titles -- 

            string titleForOnePlot = "Normal Q-Q Plot for ";
            string titleForAllPlots = "Normal Q-Q Plots for ";
            string titleVarNames = "";
            // -- Labels -- 

            string labelX = "Theoretical Quantiles (Standard Normal)";
            string labelY = "Ordered Observations";



            int[] selectedColsIndices = selectedData.GetXSelectedColIndices();

            int grColIndex = selectedData.GetGroupColVar();
            object[] data;
            string[] varName;
            string[] grName = null;
            string[] xLegends = null;
            // The arrays below are sized to the number of series GetData returns, one slot per
            // series.
            this.dal.GetData(selectedColsIndices, grColIndex, out data, out varName, out grName, true);

            object[] xArray = new object[data.Length];
            object[] yArray = new object[data.Length];
            BlockC.AnalysisStudy[] asa = new BlockC.AnalysisStudy[data.Length];
            xLegends = new string[data.Length];

            for (int i = 0; i < data.Length; i++)
            {

                double[] obsArray = (double[]) data[i]; // obsArray contains the measured concentrations

                xLegends[i] = varName[i] + (grColIndex == -1 ? "" : " (") + grName[i] + (grColIndex == -1 ? "" : ")");

                double[] x;
                double[] y;
                string[] calcsMsgs;
                // menuGOF_FULL_Normal returns the plot points and a list of messages; a null or
                // empty x logs a warning and skips the series, whose slots stay null.
                this.statsLibOutputF.menuGOF_FULL_Normal(obsArray, this.varValTable, out x, out y, out calcsMsgs);
                if (x == null || x.Length == 0)
                {
                    LogMessage.LogWarning("Encountered problems with data in column: " + xLegends[i] + ". Check the data!");
                    continue;
                }
                // The messages are collected in an AnalysisStudy titled with the series label and
                // passed to the chart through LoadASArray.
                AnalysisStudy calcsMsg = new AnalysisStudy();
                calcsMsg.AddTitle(xLegends[i]);
                for (int j = 0; j < calcsMsgs.Length; j++)
                {
                    calcsMsg.AddMessage(calcsMsgs[j]);
                }

                xArray[i] = x;
                yArray[i] = y;
                asa[i] = calcsMsg;
                if (i > 0)
                {
                    isOverlayPlot = true;
                    titleVarNames += ", ";
                }
                // Example: series X and Y both usable give the title "Normal Q-Q Plots for X, Y";
                // X alone gives "Normal Q-Q Plot for X".
                titleVarNames += xLegends[i];
            }

            if (isOverlayPlot)
            {
                header = titleForAllPlots + titleVarNames;
            }
            else
            {
                header = titleForOnePlot + titleVarNames;
            }
            GraphF g = new GraphF() ;
            string wName = "NormQQ_Group";
            Graph wn = (Graph) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, wName);
            g.LoadXValuesArray(xArray);
            g.LoadYValuesArray(yArray);
            g.LoadLegendNames(xLegends);
            g.LoadASArray(asa);
            // The fifth argument is false here and in the per-series Normal path; the Gamma group
            // chart passes true.
            g.DrawQQPlot(wn.Chart1, header, labelX, labelY, false, lineRegress, varBW);
            wn.Show();
            LogMessage.LogInformation("Q-Q Plot graph was generated!");
        }
        /// <summary>
        /// Draws each usable series on its own chart, in a window named "NormQQ_" plus the series
        /// label.
        /// </summary>
        private void menuGOF_FULL_Normal_Individual(ISelectedData selectedData)
        {
            bool lineRegress = (bool) this.varValTable[VAR.b_GOF_FULL_NORMAL_REGRESS_LINE];
            bool varBW = (bool)this.varValTable[VAR.b_GOF_FULL_NORMAL_BW_FLAG];
            string header;
            // -- Titles -- 

            string titleForOnePlot = "Normal Q-Q Plot";

            // -- Labels -- 

            string labelX = "Theoretical Quantiles (Standard Normal)";
            string labelY = "Ordered Observations";

            int[] selectedColsIndices = selectedData.GetXSelectedColIndices();

            int grColIndex = selectedData.GetGroupColVar();
            object[] data;
            string[] varName;
            string[] grName = null;
            string[] xLegends = null;
            this.dal.GetData(selectedColsIndices, grColIndex, out data, out varName, out grName, true);
            for (int i = 0; i < data.Length; i++)
            {
                // The arrays are created anew on each pass and sized to all series, but only slot
                // i is filled, so each chart receives one series at its own index.
                object[] xArray = new object[data.Length];
                object[] yArray = new object[data.Length];
                BlockC.AnalysisStudy[] asa = new BlockC.AnalysisStudy[data.Length];
                xLegends = new string[data.Length];
                
                double[] obsArray = (double[])data[i]; // obsArray contains the measured concentrations

                xLegends[i] = varName[i] + (grColIndex == -1 ? "" : " (") + grName[i] + (grColIndex == -1 ? "" : ")");

                double[] x;
                double[] y;
                string[] calcsMsgs;
                this.statsLibOutputF.menuGOF_FULL_Normal(obsArray, this.varValTable, out x, out y, out calcsMsgs);
                // A series without plot points is skipped with a warning, and no window is created
                // for it.
                if (x == null || x.Length == 0)
                {
                    LogMessage.LogWarning("Encountered problems with data in column: " + xLegends[i] + ". Check the data!");
                    continue;
                }
                AnalysisStudy calcsMsg = new AnalysisStudy();
                calcsMsg.AddTitle(xLegends[i]);
                for (int j = 0; j < calcsMsgs.Length; j++)
                {
                    calcsMsg.AddMessage(calcsMsgs[j]);
                }

                xArray[i] = x;
                yArray[i] = y;
                asa[i] = calcsMsg;


                GraphF g = new GraphF();
                string wName = "NormQQ_" + xLegends[i];
                Graph wn = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, wName);
                g.LoadXValuesArray(xArray);
                g.LoadYValuesArray(yArray);
                g.LoadLegendNames(xLegends);
                g.LoadASArray(asa);
                // Each title names one series, for example "Normal Q-Q Plot for X".
                header = titleForOnePlot + " for " + xLegends[i];
                g.DrawQQPlot(wn.Chart1, header, labelX, labelY, false, lineRegress, varBW);
                wn.Show();
                LogMessage.LogInformation("Q-Q Plot graph for " + xLegends[i] + " was generated!");
            
            }
        }
        /// <summary>
        /// Both Gamma GOF entries lead to the same routine.
        /// </summary>
        private void menuGOF_Gamma_Click(object sender, EventArgs e)
        {
            GOF_Gamma_NoNDs();
        }
        private void menuGOF_FULL_Gamma_Click(object sender, EventArgs e)
        {
            GOF_Gamma_NoNDs();
        }
        /// <summary>
        /// Same flow as GOF_Normal_NoNDs, choosing between group and per-series charts through
        /// b_GOF_FULL_GAMMA_GRP_FLAG.
        /// </summary>
        private void GOF_Gamma_NoNDs()
        {
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }
            ISelectedData sd = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.GOF_FULL_Gamma);
            if (sd == null)
            {
                return;
            }
            bool isOverlayPlot = (bool)this.varValTable[VAR.b_GOF_FULL_GAMMA_GRP_FLAG];
            try
            {
            if (isOverlayPlot)
            {
                menuGOF_FULL_Gamma_Group(sd);
            }
            else
            {
                menuGOF_FULL_Gamma_Individual(sd);

            }
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                Graph.Refused(this, ex);
            }
        }
        /// <summary>
        /// Puts every usable series on one Gamma Q-Q chart in a window named GammaQQ_Group, reading
        /// its black-and-white and regression-line options from varValTable.
        /// </summary>
        private void menuGOF_FULL_Gamma_Group(ISelectedData selectedData)
        {
            bool varBW = (bool)this.varValTable[VAR.b_GOF_FULL_GAMMA_BW_FLAG];
            bool lineRegress = (bool)this.varValTable[VAR.b_GOF_FULL_GAMMA_REGRESS_LINE]; ;
            bool isOverlayPlot = false;

            string header = "";
            /* Titles */
            string titleForOnePlot = "Gamma Q-Q Plot for ";
            string titleForAllPlots = "Gamma Q-Q Plots for ";
            string titleVarNames = "";
            /* Labels */

            string labelX = "Theoretical Quantiles of Gamma Distribution";
            string labelY = "Ordered Observations";



            string wName = "GammaQQ_Group";

            int[] selectedColsIndices = selectedData.GetXSelectedColIndices();

            int grColIndex = selectedData.GetGroupColVar();
            object[] data;
            string[] varName;
            string[] grName = null;
            string[] xLegends = null;
            this.dal.GetData(selectedColsIndices, grColIndex, out data, out varName, out grName, true);

            object[] xArray = new object[data.Length];
            object[] yArray = new object[data.Length];
            BlockC.AnalysisStudy[] asa = new BlockC.AnalysisStudy[data.Length];
            xLegends = new string[data.Length];

            for (int i = 0; i < data.Length; i++)
            {

                double[] obsArray = (double[])data[i]; // obsArray contains the measured concentrations

                xLegends[i] = varName[i] + (grColIndex == -1 ? "" : " (") + grName[i] + (grColIndex == -1 ? "" : ")");

                double[] x;
                double[] y;
                string[] calcsMsgs;
                // menuGOF_FULL_Gamma returns the plot points and messages; a null or empty x skips
                // the series with a warning.
                this.statsLibOutputF.menuGOF_FULL_Gamma(obsArray, this.varValTable, out x, out y, out calcsMsgs);
                if (x == null || x.Length == 0)
                {
                    LogMessage.LogWarning("Encountered problems with data in column: " + xLegends[i] + ". Check the data!");
                    continue;
                }
                AnalysisStudy calcsMsg = new AnalysisStudy();
                calcsMsg.AddTitle(xLegends[i]);
                for (int j = 0; j < calcsMsgs.Length; j++)
                {
                    calcsMsg.AddMessage(calcsMsgs[j]);
                }

                xArray[i] = x;
                yArray[i] = y;
                asa[i] = calcsMsg;
                // As in the Normal group chart, reaching an index above zero switches the title to
                // the plural form with the labels joined by commas.
                if (i > 0)
                {
                    isOverlayPlot = true;
                    titleVarNames += ", ";
                }
                titleVarNames += xLegends[i];
            }

            if (isOverlayPlot)
            {
                header = titleForAllPlots + titleVarNames;
            }
            else
            {
                header = titleForOnePlot + titleVarNames;
            }
    
            // The graph window is created before the chart data is loaded; DrawQQPlot then draws
            // onto its Chart1.
            Graph wn = (Graph) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, wName);
            GraphF g = new GraphF();
            g.LoadXValuesArray(xArray);
            g.LoadYValuesArray(yArray);
            g.LoadLegendNames(xLegends);
            g.LoadASArray(asa);
            // This chart passes true as the fifth argument, where the Normal charts pass false.
            g.DrawQQPlot(wn.Chart1, header, labelX, labelY, true, lineRegress, varBW);
            wn.Show();
            LogMessage.LogInformation("Q-Q Plot Graph for Group was generated!");
        }

    }
}
