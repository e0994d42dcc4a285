// A stand-in for the commercial spreadsheet control FarPoint Spread: OpenExcel and SaveExcel,
// reading and writing Excel 97-2003 workbooks (.xls) through NPOI's HSSF classes.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using FarPoint.Win.Spread.Model;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NpoiAlignment = NPOI.SS.UserModel.HorizontalAlignment;
using NpoiCellType = NPOI.SS.UserModel.CellType;

namespace FarPoint.Win.Spread
{
    public partial class FpSpread
    {
        /// <summary>Replaces the spread's sheets by the workbook's sheets, one each, named after
        /// them: numbers as double, text as string (blank text as empty), booleans as text and
        /// formulas as their cached result. Excel's row 0 is data row 0.</summary>
        public bool OpenExcel(string fileName)
        {
            HSSFWorkbook book;
            using (FileStream stream = File.OpenRead(fileName))
            {
                book = new HSSFWorkbook(stream);
            }
            List<SheetView> loaded = new List<SheetView>();
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                ISheet excelSheet = book.GetSheetAt(i);
                SheetView s = new SheetView();
                s.SheetName = excelSheet.SheetName;
                for (int r = excelSheet.FirstRowNum; r <= excelSheet.LastRowNum; r++)
                {
                    IRow row = excelSheet.GetRow(r);
                    if (row == null)
                    {
                        continue;
                    }
                    foreach (ICell cell in row)
                    {
                        object value = ExcelValue(cell, cell.CellType);
                        if (value != null)
                        {
                            s.SetValue(cell.RowIndex, cell.ColumnIndex, value);
                        }
                    }
                }
                loaded.Add(s);
            }
            sheets.Clear();
            sheets.AddRange(loaded.ToArray());
            return true;
        }

        private static object ExcelValue(ICell cell, NpoiCellType type)
        {
            switch (type)
            {
                case NpoiCellType.Numeric:
                    return cell.NumericCellValue;
                case NpoiCellType.String:
                    string text = cell.StringCellValue;
                    return text.Trim().Length == 0 ? null : text;
                case NpoiCellType.Boolean:
                    return cell.BooleanCellValue ? "TRUE" : "FALSE";
                case NpoiCellType.Formula:
                    // A formula cell keeps only its cached result in this stub, while Spread
                    // imports the formula itself.
                    return ExcelValue(cell, cell.CachedFormulaResultType);
                default:
                    return null;
            }
        }

        /// <summary>Writes every sheet's used cells to an .xls workbook with their fonts, colours,
        /// alignment, spans and column widths; with ColumnHeadersCustomOnly the label rows of the
        /// column header come first.</summary>
        public bool SaveExcel(string fileName, IncludeHeaders includeHeaders)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            Dictionary<string, ICellStyle> styleCache = new Dictionary<string, ICellStyle>();
            for (int i = 0; i < sheets.Count; i++)
            {
                SheetView s = sheets[i];
                string name = WorkbookUtil.CreateSafeSheetName(string.IsNullOrEmpty(s.SheetName) ? "Sheet" + (i + 1) : s.SheetName);
                if (book.GetSheet(name) != null)
                {
                    name = WorkbookUtil.CreateSafeSheetName(name + " " + (i + 1));
                }
                ISheet excelSheet = book.CreateSheet(name);
                int offset = 0;
                // Header rows are written only for ColumnHeadersCustomOnly here. Every other
                // IncludeHeaders value writes no header at all, unlike Spread, whose
                // RowHeadersCustomOnly and BothCustomOnly options also export the row header
                // labels.
                if (includeHeaders == IncludeHeaders.ColumnHeadersCustomOnly)
                {
                    foreach (int hr in s.CustomHeaderRows())
                    {
                        foreach (KeyValuePair<long, object> label in s.Labels)
                        {
                            if (SheetView.KeyRow(label.Key) == hr)
                            {
                                SetExcelValue(ExcelCell(excelSheet, offset, SheetView.KeyColumn(label.Key)), label.Value);
                            }
                        }
                        offset++;
                    }
                }
                foreach (KeyValuePair<long, object> value in s.Values)
                {
                    int r = SheetView.KeyRow(value.Key), c = SheetView.KeyColumn(value.Key);
                    ICell cell = ExcelCell(excelSheet, r + offset, c);
                    SetExcelValue(cell, value.Value);
                    ICellStyle style = ExcelStyle(book, styleCache, s.GetStyle(r, c), s.DefaultStyle.HorizontalAlignment);
                    if (style != null)
                    {
                        cell.CellStyle = style;
                    }
                }
                foreach (KeyValuePair<long, CellStyle> style in s.styles)
                {
                    int r = SheetView.KeyRow(style.Key), c = SheetView.KeyColumn(style.Key);
                    if (r >= 0 && s.GetValue(r, c) == null)
                    {
                        ICellStyle excelStyle = ExcelStyle(book, styleCache, style.Value, s.DefaultStyle.HorizontalAlignment);
                        if (excelStyle != null)
                        {
                            ExcelCell(excelSheet, r + offset, c).CellStyle = excelStyle;
                        }
                    }
                }
                foreach (KeyValuePair<long, Size> span in s.spans)
                {
                    int r = SheetView.KeyRow(span.Key) + offset, c = SheetView.KeyColumn(span.Key);
                    excelSheet.AddMergedRegion(new CellRangeAddress(r, r + span.Value.Height - 1, c, c + span.Value.Width - 1));
                }
                foreach (KeyValuePair<int, int> width in s.widths)
                {
                    // Excel counts widths in 1/256 of a character, about 7 pixels.
                    excelSheet.SetColumnWidth(width.Key, System.Math.Min(255 * 256, width.Value * 256 / 7));
                }
            }
            if (sheets.Count == 0)
            {
                book.CreateSheet("Sheet1");
            }
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                book.Write(stream);
            }
            return true;
        }

        private static ICell ExcelCell(ISheet sheet, int row, int col)
        {
            IRow excelRow = sheet.GetRow(row) ?? sheet.CreateRow(row);
            return excelRow.GetCell(col) ?? excelRow.CreateCell(col);
        }

        private static void SetExcelValue(ICell cell, object value)
        {
            if (SheetView.IsNumber(value))
            {
                cell.SetCellValue(System.Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }
            else if (value is bool)
            {
                cell.SetCellValue((bool)value);
            }
            else
            {
                cell.SetCellValue(SheetView.Format(value));
            }
        }

        /// <summary>The workbook style for a cell's font, colour and alignment (the sheet's default
        /// alignment when the cell has none), shared between cells alike; null when there is nothing to set.</summary>
        private static ICellStyle ExcelStyle(HSSFWorkbook book, Dictionary<string, ICellStyle> cache, CellStyle st, CellHorizontalAlignment sheetAlignment)
        {
            Font font = st?.Font;
            Color color = st != null ? st.ForeColor : Color.Empty;
            CellHorizontalAlignment align = st != null && st.Alignment != CellHorizontalAlignment.General ? st.Alignment : sheetAlignment;
            if (font == null && color.IsEmpty && align == CellHorizontalAlignment.General)
            {
                return null;
            }
            string key = (font == null ? "" : font.FontFamily.Name + "|" + font.SizeInPoints.ToString(CultureInfo.InvariantCulture) + "|" + font.Style)
                + "|" + (color.IsEmpty ? "" : color.ToArgb().ToString(CultureInfo.InvariantCulture)) + "|" + align;
            ICellStyle style;
            if (cache.TryGetValue(key, out style))
            {
                return style;
            }
            style = book.CreateCellStyle();
            if (align != CellHorizontalAlignment.General)
            {
                style.Alignment = align == CellHorizontalAlignment.Left ? NpoiAlignment.Left
                    : align == CellHorizontalAlignment.Right ? NpoiAlignment.Right : NpoiAlignment.Center;
            }
            if (font != null || !color.IsEmpty)
            {
                IFont excelFont = book.CreateFont();
                if (font != null)
                {
                    excelFont.FontName = font.FontFamily.Name;
                    excelFont.FontHeightInPoints = font.SizeInPoints;
                    excelFont.IsBold = font.Bold;
                    excelFont.IsItalic = font.Italic;
                    excelFont.IsStrikeout = font.Strikeout;
                    if (font.Underline)
                    {
                        excelFont.Underline = FontUnderlineType.Single;
                    }
                }
                if (!color.IsEmpty)
                {
                    excelFont.Color = book.GetCustomPalette().FindSimilarColor(color.R, color.G, color.B).Indexed;
                }
                style.SetFont(excelFont);
            }
            cache[key] = style;
            return style;
        }
    }
}
