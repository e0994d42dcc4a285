/*
 * Configures a FarPoint spread grid and reads or renames a text label in the second column-header
 * row of the active column. FpSpread1 must be assigned before Initialize, ChangeHName or CHName,
 * since each uses that field directly. Initialize gives the first sheet two header rows: the first
 * shows column numbers and the second holds the editable names.
 */
using System;
using System.Windows.Forms;

using FarPoint.CalcEngine;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;



namespace BlockA
{
    /// <summary>
    /// SpreadHead ÇÑ ¿ä¾à ¼³¸íÀÔ´Ï´Ù.
    /// </summary>
    public class SpreadHead
    {

        // Spread »ý¼º ¹× Sheet Setting
        #region 01. Spread ID ¼³Á¤

        public FarPoint.Win.Spread.FpSpread FpSpread1
        {
            get { return this.fpSpread1; }
            set { this.fpSpread1 = value; }
        }

        public FarPoint.Win.Spread.SheetView FpSpread1_Sheet1
        {
            set { this.fpSpread1_Sheet1 = value; }
        }
        #endregion

        #region 02. Sheet Instance »ý¼º
        private FarPoint.Win.Spread.SheetView fpSpread1_Sheet1 = null;
        #endregion

        // Grid »ý¼º ÇÔ¼ö ¼±¾ð
        #region 03. Spread »ý¼º ÇÔ¼ö ¼±¾ð ¹× °ú¸®º¯¼ö ¼±¾ð
        private FarPoint.Win.Spread.FpSpread fpSpread1 = null;
        #endregion

        public SpreadHead()
        {

        }

        #region 10. Spread Initialize
        public void Initialize()
        {
            // spread sheet property role
            this.fpSpread1.Sheets[0].ColumnHeaderRowCount = 2;
            this.fpSpread1.Sheets[0].ColumnHeader.AutoTextIndex = 0;
            // With AutoTextIndex 0, automatic numbers go in header row 0, leaving row 1 free for
            // names.
            this.fpSpread1.Sheets[0].ColumnHeader.AutoText = HeaderAutoText.Numbers;
            // spread start column
            this.fpSpread1.Sheets[0].StartingColumnNumber = 0;
            // row height default
            this.fpSpread1.Sheets[0].RowHeader.Columns[0].Resizable = true;
            // Takes the static width at call time, so later changes to it affect only sheets
            // initialized afterwards.
            this.fpSpread1.Sheets[0].RowHeader.Columns[0].Width = DEFAULT_ROW_HEADER_WIDTH;

            // Set Spread Copy & Paste
            this.fpSpread1.EditModeReplace = true;

            // »õ·Î¿î Å°ÀÌº¥Æ® ÀÛ¼º
            SpreadUtility.MapKeyStrokes( this.fpSpread1 ); 
        }
        #endregion

        // Header ID 
        #region CHName
        public void ChangeHName(string headerName)
        {
            int activeColumnIndex = this.fpSpread1.Sheets[0].ActiveColumn.Index;
            // Writes only when a second header row exists; with one header row the call does
            // nothing.
            if (this.fpSpread1.Sheets[0].ColumnHeaderRowCount > 1)
            {
                this.fpSpread1.Sheets[0].ColumnHeader.Cells[1, activeColumnIndex].Text = headerName;
            }
        }
        #endregion
        public string CHName()
        {
            int activeColumnIndex = this.fpSpread1.Sheets[0].ActiveColumn.Index;
            // A negative index means no active column, so an empty string is returned before any
            // header cell is indexed.
            if (activeColumnIndex < 0)
            {
                return "";
            }

            if (this.fpSpread1.Sheets[0].ColumnHeaderRowCount > 1)
            {
                return this.fpSpread1.Sheets[0].ColumnHeader.Cells[1, activeColumnIndex].Text;
            }
            // Also empty when the sheet has a single header row.
            return "";
        }
        public static int DEFAULT_ROW_HEADER_WIDTH = 50;
    }
}
