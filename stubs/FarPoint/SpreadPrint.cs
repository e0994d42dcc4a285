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
                    // Screen pixels are drawn as hundredths of an inch, on a bitmap first: on a
                    // printer's page libgdiplus sets text away from its box.
                    Size drawn;
                    using (Bitmap page = new Bitmap(e.MarginBounds.Width, e.MarginBounds.Height))
                    using (Graphics g = Graphics.FromImage(page))
                    {
                        drawn = Render(g, s, new Rectangle(Point.Empty, page.Size), pageRow, pageCol, lastRow + 1, lastCol + 1, false);
                        e.Graphics.DrawImage(page, e.MarginBounds);
                    }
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
