// A stand-in for the commercial spreadsheet control FarPoint Spread: PrintSheet, printing a
// sheet's used cells (with the column-header rows and row header, as on screen) through
// System.Drawing.Printing, page by page across and then down.
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace FarPoint.Win.Spread
{
    public partial class FpSpread
    {
        /// <summary>Prints the sheet, or shows it in a print preview first when its PrintInfo.Preview is set.</summary>
        public void PrintSheet(int sheet)
        {
            SheetView s = sheets[sheet];
            EndEdit(true);
            int lastRow, lastCol;
            s.UsedExtent(out lastRow, out lastCol);
            using (PrintDocument document = new PrintDocument())
            {
                document.DocumentName = s.SheetName;
                int pageRow = 0, pageCol = 0;
                document.BeginPrint += (sender, e) => { pageRow = 0; pageCol = 0; };
                document.PrintPage += (sender, e) =>
                {
                    // Screen pixels are drawn as hundredths of an inch.
                    Size drawn = Render(e.Graphics, s, e.MarginBounds, pageRow, pageCol, lastRow + 1, lastCol + 1, false);
                    pageCol += drawn.Width;
                    if (pageCol > lastCol)
                    {
                        pageCol = 0;
                        pageRow += drawn.Height;
                    }
                    e.HasMorePages = pageRow <= lastRow;
                };
                if (s.PrintInfo.Preview)
                {
                    using (PrintPreviewDialog preview = new PrintPreviewDialog())
                    {
                        preview.Document = document;
                        preview.ShowDialog(FindForm());
                    }
                }
                else
                {
                    document.Print();
                }
            }
        }
    }
}
