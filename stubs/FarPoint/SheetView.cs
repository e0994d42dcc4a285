// A stand-in for the commercial spreadsheet control FarPoint Spread: the sheet model. A sheet
// keeps its cells in sparse dictionaries (values, styles, spans, column-header labels), so a
// 65536 x 256 sheet costs only what it holds; it works without any control around it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    /// <summary>Font, colour and alignment set on one cell; General alignment means "not set".</summary>
    internal sealed class CellStyle
    {
        internal Font Font;
        internal Color ForeColor = Color.Empty;
        internal CellHorizontalAlignment Alignment = CellHorizontalAlignment.General;
    }

    /// <summary>What the selection covers besides the cell block between the active cell and the extent.</summary>
    internal enum SelectKind
    {
        Cells,
        Columns,
        Rows,
        All
    }

    public partial class SheetView : ISupportInitialize
    {
        internal const int DefaultRowCount = 500;
        internal const int DefaultColumnCount = 500;
        internal const int DefaultColumnWidth = 64;

        internal FpSpread Owner;

        private readonly Dictionary<long, object> values = new Dictionary<long, object>();
        // Column-header cells, keyed (header row, column).
        private readonly Dictionary<long, object> labels = new Dictionary<long, object>();
        // Data cells keyed (row, column); column-header cells keyed (-1 - header row, column).
        internal readonly Dictionary<long, CellStyle> styles = new Dictionary<long, CellStyle>();
        // Span anchor -> (columns, rows); every other cell of a span -> its anchor.
        internal readonly Dictionary<long, Size> spans = new Dictionary<long, Size>();
        private readonly Dictionary<long, long> covered = new Dictionary<long, long>();
        internal readonly Dictionary<int, int> widths = new Dictionary<int, int>();
        // Non-empty cells per row and per column, so the last non-empty row/column is cheap.
        private readonly Dictionary<int, int> rowUse = new Dictionary<int, int>();
        private readonly Dictionary<int, int> colUse = new Dictionary<int, int>();
        private int lastRow = -1;
        private int lastCol = -1;

        private int rowCount;
        private int columnCount;
        private int headerRowCount;

        internal int ActiveRow;
        internal int ActiveCol;
        internal int ExtentRow;
        internal int ExtentCol;
        internal SelectKind Kind;

        public SheetView()
        {
            ColumnHeader = new SheetColumnHeader(this);
            RowHeader = new SheetRowHeader(this);
            Cells = new SheetCells(this, false);
            Models = new SheetModels(this);
            DefaultStyle = new SheetStyle(this);
            PrintInfo = new SheetPrintInfo();
            Reset();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Owner?.SheetLayoutChanged(this);
        }

        /// <summary>Clears the sheet and puts every setting back to its default; the sheet stays in its spread.</summary>
        public void Reset()
        {
            ClearContents();
            rowCount = DefaultRowCount;
            columnCount = DefaultColumnCount;
            headerRowCount = 1;
            ColumnHeader.AutoText = HeaderAutoText.Numbers;
            ColumnHeader.AutoTextIndex = 0;
            RowHeader.ColumnCount = 1;
            RowHeader.Columns.Clear();
            DefaultStyle.HorizontalAlignment = CellHorizontalAlignment.General;
            DefaultStyle.Parent = null;
            PrintInfo.Preview = false;
            StartingColumnNumber = 1;
            ReferenceStyle = ReferenceStyle.A1;
            SheetName = "Sheet1";
            Owner?.SheetLayoutChanged(this);
        }

        public ReferenceStyle ReferenceStyle { get; set; }

        public string SheetName { get; set; }

        /// <summary>The number shown over column 0 in the automatic-text header row.</summary>
        public int StartingColumnNumber
        {
            get { return startingColumnNumber; }
            set { startingColumnNumber = value; Changed(); }
        }
        private int startingColumnNumber;

        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = Math.Max(0, value); Owner?.SheetLayoutChanged(this); }
        }

        public int ColumnCount
        {
            get { return columnCount; }
            set { columnCount = Math.Max(0, value); Owner?.SheetLayoutChanged(this); }
        }

        /// <summary>The number of column-header rows; the same quantity as ColumnHeader.RowCount.</summary>
        public int ColumnHeaderRowCount
        {
            get { return headerRowCount; }
            set { headerRowCount = Math.Max(0, value); Owner?.SheetLayoutChanged(this); }
        }

        public SheetColumnHeader ColumnHeader { get; }

        public SheetRowHeader RowHeader { get; }

        public SheetStyle DefaultStyle { get; }

        public SheetPrintInfo PrintInfo { get; }

        public SheetModels Models { get; }

        public SheetCells Cells { get; }

        /// <summary>The column of the active cell; its Index is -1 when the sheet has no columns.</summary>
        public SheetColumn ActiveColumn
        {
            get
            {
                int index = columnCount > 0 ? ActiveCol : -1;
                return new SheetColumn(index, index >= 0 ? ColumnWidth(index) : DefaultColumnWidth);
            }
        }

        #region values

        internal static long Key(int row, int col)
        {
            return ((long)row << 32) | (uint)col;
        }

        internal static int KeyRow(long key)
        {
            return (int)(key >> 32);
        }

        internal static int KeyColumn(long key)
        {
            return (int)(key & 0xffffffffL);
        }

        internal object GetValue(int row, int col)
        {
            object value;
            return values.TryGetValue(Key(row, col), out value) ? value : null;
        }

        internal IEnumerable<KeyValuePair<long, object>> Values
        {
            get { return values; }
        }

        internal IEnumerable<KeyValuePair<long, object>> Labels
        {
            get { return labels; }
        }

        internal int ValueCount
        {
            get { return values.Count; }
        }

        /// <summary>Stores the value as it comes; null clears the cell. The sheet grows to hold the cell.</summary>
        public void SetValue(int row, int column, object value)
        {
            if (row < 0 || column < 0)
            {
                throw new ArgumentOutOfRangeException(row < 0 ? "row" : "column");
            }
            Grow(row, column);
            long key = Key(row, column);
            if (value == null || value is DBNull)
            {
                if (values.Remove(key))
                {
                    Unuse(row, column);
                }
            }
            else
            {
                if (!values.ContainsKey(key))
                {
                    Use(row, column);
                }
                values[key] = value;
            }
            Changed();
        }

        private void Use(int row, int col)
        {
            int n;
            rowUse[row] = rowUse.TryGetValue(row, out n) ? n + 1 : 1;
            colUse[col] = colUse.TryGetValue(col, out n) ? n + 1 : 1;
            lastRow = Math.Max(lastRow, row);
            lastCol = Math.Max(lastCol, col);
        }

        private void Unuse(int row, int col)
        {
            if (--rowUse[row] == 0)
            {
                rowUse.Remove(row);
                if (row == lastRow)
                {
                    lastRow = MaxKey(rowUse);
                }
            }
            if (--colUse[col] == 0)
            {
                colUse.Remove(col);
                if (col == lastCol)
                {
                    lastCol = MaxKey(colUse);
                }
            }
        }

        private static int MaxKey(Dictionary<int, int> use)
        {
            int max = -1;
            foreach (int key in use.Keys)
            {
                max = Math.Max(max, key);
            }
            return max;
        }

        private void Grow(int row, int col)
        {
            if (row >= rowCount || col >= columnCount)
            {
                rowCount = Math.Max(rowCount, row + 1);
                columnCount = Math.Max(columnCount, col + 1);
                Owner?.SheetLayoutChanged(this);
            }
        }

        private void Changed()
        {
            Owner?.SheetChanged(this);
        }

        /// <summary>The last data row holding a value, or -1.</summary>
        public int GetLastNonEmptyRow(NonEmptyItemFlag flags)
        {
            return lastRow;
        }

        /// <summary>The last data column holding a value, or -1.</summary>
        public int GetLastNonEmptyColumn(NonEmptyItemFlag flags)
        {
            // The flags argument is ignored here as well: only cells holding a value count,
            // whereas FarPoint Spread lets the flags decide which kinds of items make a column
            // non-empty.
            return lastCol;
        }

        /// <summary>The block as [row, column], null for empty cells; empty when a count is 0 or less.</summary>
        public object[,] GetArray(int row, int column, int rowCount, int columnCount)
        {
            object[,] data = new object[Math.Max(0, rowCount), Math.Max(0, columnCount)];
            for (int i = 0; i < data.GetLength(0); i++)
            {
                for (int j = 0; j < data.GetLength(1); j++)
                {
                    data[i, j] = GetValue(row + i, column + j);
                }
            }
            return data;
        }

        /// <summary>Writes the block with its top left at (row, column); null elements clear cells.</summary>
        public void SetArray(int row, int column, object[,] array)
        {
            for (int i = 0; i < array.GetLength(0); i++)
            {
                for (int j = 0; j < array.GetLength(1); j++)
                {
                    SetValue(row + i, column + j, array[i, j]);
                }
            }
        }

        /// <summary>What the general cell type makes of typed or pasted text: blank is null,
        /// a number (current culture, else invariant) is a double, anything else stays text.</summary>
        internal static object Parse(string text)
        {
            if (text == null || text.Trim().Length == 0)
            {
                return null;
            }
            string trimmed = text.Trim();
            double number;
            if (double.TryParse(trimmed, NumberStyles.Float, CultureInfo.CurrentCulture, out number) ||
                double.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            return text;
        }

        internal static string Format(object value)
        {
            if (value == null)
            {
                return "";
            }
            IFormattable formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
        }

        internal static bool IsNumber(object value)
        {
            return value is double || value is int || value is float || value is decimal || value is long || value is short || value is byte;
        }

        #endregion

        #region column header labels

        internal object GetLabelValue(int headerRow, int col)
        {
            object value;
            return labels.TryGetValue(Key(headerRow, col), out value) ? value : null;
        }

        internal void SetLabelValue(int headerRow, int col, object value)
        {
            if (headerRow < 0 || col < 0)
            {
                throw new ArgumentOutOfRangeException(headerRow < 0 ? "row" : "column");
            }
            if (value == null || value is DBNull || (value is string && ((string)value).Length == 0))
            {
                labels.Remove(Key(headerRow, col));
            }
            else
            {
                labels[Key(headerRow, col)] = value;
            }
            Changed();
        }

        /// <summary>The header cell's text as shown: its label, else the automatic text of that row.</summary>
        internal string GetHeaderText(int headerRow, int col)
        {
            object value = GetLabelValue(headerRow, col);
            if (value != null)
            {
                return Format(value);
            }
            if (headerRow == ColumnHeader.AutoTextIndex && ColumnHeader.AutoText == HeaderAutoText.Numbers)
            {
                return (StartingColumnNumber + col).ToString(CultureInfo.CurrentCulture);
            }
            return "";
        }

        public string GetColumnLabel(int row, int column)
        {
            return GetHeaderText(row, column);
        }

        public void SetColumnLabel(int row, int column, string label)
        {
            SetLabelValue(row, column, label);
        }

        /// <summary>The header rows that carry labels: all but the automatic-text row.</summary>
        internal List<int> CustomHeaderRows()
        {
            List<int> rows = new List<int>();
            for (int hr = 0; hr < headerRowCount; hr++)
            {
                if (hr != ColumnHeader.AutoTextIndex || ColumnHeader.AutoText == HeaderAutoText.Blank)
                {
                    rows.Add(hr);
                }
            }
            return rows;
        }

        #endregion

        #region styles, spans, widths

        internal CellStyle GetStyle(int row, int col)
        {
            CellStyle style;
            return styles.TryGetValue(Key(row, col), out style) ? style : null;
        }

        internal CellStyle EditStyle(int row, int col)
        {
            if (row >= 0)
            {
                Grow(row, col);
            }
            CellStyle style;
            long key = Key(row, col);
            if (!styles.TryGetValue(key, out style))
            {
                styles[key] = style = new CellStyle();
            }
            Changed();
            return style;
        }

        /// <summary>Joins rowCount x columnCount cells into one drawn from (row, column); spans it overlaps are dropped.</summary>
        public void AddSpanCell(int row, int column, int rowCount, int columnCount)
        {
            if (row < 0 || column < 0 || rowCount < 1 || columnCount < 1)
            {
                throw new ArgumentOutOfRangeException(row < 0 || column < 0 ? "row" : "rowCount");
            }
            Grow(row + rowCount - 1, column + columnCount - 1);
            List<long> anchors = new List<long>();
            for (int r = row; r < row + rowCount; r++)
            {
                for (int c = column; c < column + columnCount; c++)
                {
                    long key = Key(r, c);
                    long anchor;
                    if (spans.ContainsKey(key))
                    {
                        anchors.Add(key);
                    }
                    else if (covered.TryGetValue(key, out anchor))
                    {
                        anchors.Add(anchor);
                    }
                }
            }
            foreach (long anchor in anchors)
            {
                RemoveSpan(anchor);
            }
            if (rowCount > 1 || columnCount > 1)
            {
                long anchor = Key(row, column);
                spans[anchor] = new Size(columnCount, rowCount);
                for (int r = row; r < row + rowCount; r++)
                {
                    for (int c = column; c < column + columnCount; c++)
                    {
                        if (r != row || c != column)
                        {
                            covered[Key(r, c)] = anchor;
                        }
                    }
                }
            }
            Changed();
        }

        private void RemoveSpan(long anchor)
        {
            Size size;
            if (!spans.TryGetValue(anchor, out size))
            {
                return;
            }
            spans.Remove(anchor);
            int row = KeyRow(anchor), col = KeyColumn(anchor);
            for (int r = row; r < row + size.Height; r++)
            {
                for (int c = col; c < col + size.Width; c++)
                {
                    covered.Remove(Key(r, c));
                }
            }
        }

        /// <summary>Finds the span that holds (row, col): its anchor and size (columns, rows).</summary>
        internal bool TryGetSpan(int row, int col, out int anchorRow, out int anchorCol, out Size size)
        {
            long key = Key(row, col);
            long anchor;
            if (!spans.ContainsKey(key) && !covered.TryGetValue(key, out anchor))
            {
                anchorRow = row;
                anchorCol = col;
                size = new Size(1, 1);
                return false;
            }
            anchor = spans.ContainsKey(key) ? key : covered[key];
            anchorRow = KeyRow(anchor);
            anchorCol = KeyColumn(anchor);
            size = spans[anchor];
            return true;
        }

        internal int ColumnWidth(int col)
        {
            int width;
            return widths.TryGetValue(col, out width) ? width : DefaultColumnWidth;
        }

        /// <summary>The last row and column that hold a value, a label or a span, or -1.</summary>
        internal void UsedExtent(out int lastUsedRow, out int lastUsedCol)
        {
            lastUsedRow = lastRow;
            lastUsedCol = lastCol;
            foreach (KeyValuePair<long, Size> span in spans)
            {
                if (values.ContainsKey(span.Key))
                {
                    lastUsedRow = Math.Max(lastUsedRow, KeyRow(span.Key) + span.Value.Height - 1);
                    lastUsedCol = Math.Max(lastUsedCol, KeyColumn(span.Key) + span.Value.Width - 1);
                }
            }
            foreach (long key in labels.Keys)
            {
                lastUsedCol = Math.Max(lastUsedCol, KeyColumn(key));
            }
        }

        #endregion

        #region contents as a whole

        private void ClearContents()
        {
            values.Clear();
            labels.Clear();
            styles.Clear();
            spans.Clear();
            covered.Clear();
            widths.Clear();
            rowUse.Clear();
            colUse.Clear();
            lastRow = -1;
            lastCol = -1;
            ActiveRow = ActiveCol = ExtentRow = ExtentCol = 0;
            Kind = SelectKind.Cells;
        }

        /// <summary>Replaces this sheet's contents and sizes by those of source, keeping this object
        /// (and its place in the spread) and its display settings.</summary>
        internal void LoadFrom(SheetView source)
        {
            ClearContents();
            rowCount = source.rowCount;
            columnCount = source.columnCount;
            headerRowCount = source.headerRowCount;
            SheetName = source.SheetName;
            foreach (KeyValuePair<long, object> cell in source.values)
            {
                values[cell.Key] = cell.Value;
                Use(KeyRow(cell.Key), KeyColumn(cell.Key));
            }
            foreach (KeyValuePair<long, object> label in source.labels)
            {
                labels[label.Key] = label.Value;
            }
            foreach (KeyValuePair<long, CellStyle> style in source.styles)
            {
                styles[style.Key] = style.Value;
            }
            foreach (KeyValuePair<long, Size> span in source.spans)
            {
                AddSpanCell(KeyRow(span.Key), KeyColumn(span.Key), span.Value.Height, span.Value.Width);
            }
            foreach (KeyValuePair<int, int> width in source.widths)
            {
                widths[width.Key] = width.Value;
            }
            Owner?.SheetLayoutChanged(this);
        }

        #endregion

        #region selection and clipboard

        internal void SetActive(int row, int col, SelectKind kind)
        {
            row = Math.Max(0, Math.Min(row, rowCount - 1));
            col = Math.Max(0, Math.Min(col, columnCount - 1));
            int anchorRow, anchorCol;
            Size size;
            TryGetSpan(row, col, out anchorRow, out anchorCol, out size);
            ActiveRow = ExtentRow = anchorRow;
            ActiveCol = ExtentCol = anchorCol;
            Kind = kind;
        }

        internal void Extend(int row, int col)
        {
            ExtentRow = Math.Max(0, Math.Min(row, rowCount - 1));
            ExtentCol = Math.Max(0, Math.Min(col, columnCount - 1));
        }

        /// <summary>The selected block: X/Width are columns, Y/Height rows.</summary>
        internal Rectangle Selection
        {
            get
            {
                int r0 = Math.Min(ActiveRow, ExtentRow), r1 = Math.Max(ActiveRow, ExtentRow);
                int c0 = Math.Min(ActiveCol, ExtentCol), c1 = Math.Max(ActiveCol, ExtentCol);
                if (Kind == SelectKind.Columns || Kind == SelectKind.All)
                {
                    r0 = 0;
                    r1 = rowCount - 1;
                }
                if (Kind == SelectKind.Rows || Kind == SelectKind.All)
                {
                    c0 = 0;
                    c1 = columnCount - 1;
                }
                return Rectangle.FromLTRB(c0, r0, c1 + 1, r1 + 1);
            }
        }

        /// <summary>The selection cut down to the cells that can hold values; whole rows and columns stop at the data.</summary>
        private Rectangle UsedSelection()
        {
            Rectangle sel = Selection;
            if (Kind == SelectKind.Cells)
            {
                return sel;
            }
            return Rectangle.FromLTRB(sel.Left, sel.Top, Math.Min(sel.Right, lastCol + 1), Math.Min(sel.Bottom, lastRow + 1));
        }

        /// <summary>Puts the selected values on the clipboard as tab-separated lines.</summary>
        public void ClipboardCopy()
        {
            Rectangle sel = UsedSelection();
            if (sel.Width <= 0 || sel.Height <= 0)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            for (int r = sel.Top; r < sel.Bottom; r++)
            {
                for (int c = sel.Left; c < sel.Right; c++)
                {
                    if (c > sel.Left)
                    {
                        text.Append('\t');
                    }
                    text.Append(Format(GetValue(r, c)));
                }
                text.Append("\r\n");
            }
            Clipboard.SetText(text.ToString());
        }

        /// <summary>Copies the selected values, then clears them.</summary>
        public void ClipboardCut()
        {
            ClipboardCopy();
            ClearSelection();
        }

        /// <summary>Writes the clipboard's tab-separated text from the top left of the selection on,
        /// numbers as double, other text as string, blanks as empty cells.</summary>
        public void ClipboardPaste()
        {
            string text = Clipboard.GetText();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            List<string> lines = new List<string>(text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'));
            if (lines[lines.Count - 1].Length == 0)
            {
                lines.RemoveAt(lines.Count - 1);
            }
            Rectangle sel = Selection;
            int width = 0;
            for (int i = 0; i < lines.Count; i++)
            {
                string[] cells = lines[i].Split('\t');
                for (int j = 0; j < cells.Length; j++)
                {
                    SetValue(sel.Top + i, sel.Left + j, Parse(cells[j]));
                }
                width = Math.Max(width, cells.Length);
            }
            if (lines.Count > 0)
            {
                ActiveRow = sel.Top;
                ActiveCol = sel.Left;
                ExtentRow = sel.Top + lines.Count - 1;
                ExtentCol = sel.Left + width - 1;
                Kind = SelectKind.Cells;
            }
            Owner?.RaiseChange();
        }

        /// <summary>Clears the values of the selected cells; styles stay.</summary>
        internal void ClearSelection()
        {
            Rectangle sel = UsedSelection();
            for (int r = sel.Top; r < Math.Min(sel.Bottom, lastRow + 1); r++)
            {
                if (!rowUse.ContainsKey(r))
                {
                    continue;
                }
                for (int c = sel.Left; c < Math.Min(sel.Right, lastCol + 1); c++)
                {
                    SetValue(r, c, null);
                }
            }
            Owner?.RaiseChange();
        }

        #endregion

        #region text files

        /// <summary>Reads a delimited text file into the sheet, replacing its contents. With
        /// ColumnHeadersCustomOnly the first lines fill the label rows of the column header.
        /// Numbers become double, other text string, blanks empty cells.</summary>
        public void LoadTextFile(string fileName, bool unformatted, IncludeHeaders includeHeaders,
            string rowDelimiter, string columnDelimiter, string cellDelimiter)
        {
            string text = File.ReadAllText(fileName);
            List<string> lines = new List<string>(text.Split(new[] { rowDelimiter }, StringSplitOptions.None));
            if (lines.Count > 0 && lines[lines.Count - 1].Trim('\r', '\n').Length == 0)
            {
                lines.RemoveAt(lines.Count - 1);
            }
            ClearContents();
            // Any includeHeaders value other than ColumnHeadersCustomOnly reads no header lines,
            // so row-header options load nothing into the row header, unlike FarPoint Spread.
            List<int> headerRows = includeHeaders == IncludeHeaders.ColumnHeadersCustomOnly ? CustomHeaderRows() : new List<int>();
            for (int i = 0; i < lines.Count; i++)
            {
                // The unformatted argument is ignored: each cell goes through Parse, so
                // numeric-looking text always becomes a double whatever the caller asks for.
                string[] cells = lines[i].Trim('\r', '\n').Split(new[] { columnDelimiter }, StringSplitOptions.None);
                for (int j = 0; j < cells.Length; j++)
                {
                    string cell = cells[j];
                    if (cellDelimiter.Length > 0 && cell.Length >= 2 * cellDelimiter.Length &&
                        cell.StartsWith(cellDelimiter) && cell.EndsWith(cellDelimiter))
                    {
                        cell = cell.Substring(cellDelimiter.Length, cell.Length - 2 * cellDelimiter.Length);
                    }
                    if (i < headerRows.Count)
                    {
                        SetLabelValue(headerRows[i], j, cell.Trim());
                    }
                    else
                    {
                        SetValue(i - headerRows.Count, j, Parse(cell));
                    }
                }
            }
            Owner?.SheetLayoutChanged(this);
        }

        /// <summary>Writes the used cells as delimited text (numbers in the invariant culture), after
        /// the label rows of the column header with ColumnHeadersCustomOnly.</summary>
        public void SaveTextFile(string fileName, bool unformatted, IncludeHeaders includeHeaders,
            string rowDelimiter, string columnDelimiter, string cellDelimiter)
        {
            // The unformatted argument is ignored: values are always written raw, with numbers in
            // the invariant culture, never as formatted cell text. Any includeHeaders value other
            // than ColumnHeadersCustomOnly writes no header text, including the row-header
            // options.
            int lastUsedRow, lastUsedCol;
            UsedExtent(out lastUsedRow, out lastUsedCol);
            StringBuilder text = new StringBuilder();
            if (includeHeaders == IncludeHeaders.ColumnHeadersCustomOnly)
            {
                foreach (int hr in CustomHeaderRows())
                {
                    for (int c = 0; c <= lastUsedCol; c++)
                    {
                        if (c > 0)
                        {
                            text.Append(columnDelimiter);
                        }
                        text.Append(cellDelimiter).Append(GetHeaderText(hr, c)).Append(cellDelimiter);
                    }
                    text.Append(rowDelimiter);
                }
            }
            for (int r = 0; r <= lastRow; r++)
            {
                for (int c = 0; c <= lastUsedCol; c++)
                {
                    if (c > 0)
                    {
                        text.Append(columnDelimiter);
                    }
                    object value = GetValue(r, c);
                    string cell = value is double ? ((double)value).ToString("R", CultureInfo.InvariantCulture)
                        : value is IFormattable ? ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture)
                        : Format(value);
                    text.Append(cellDelimiter).Append(cell).Append(cellDelimiter);
                }
                text.Append(rowDelimiter);
            }
            File.WriteAllText(fileName, text.ToString());
        }

        #endregion
    }

    /// <summary>A sheet's cells, or its column-header cells, by [row, column].</summary>
    public class SheetCells
    {
        private readonly SheetView sheet;
        private readonly bool header;

        internal SheetCells(SheetView sheet, bool header)
        {
            this.sheet = sheet;
            this.header = header;
        }

        public SheetCell this[int row, int column]
        {
            get { return new SheetCell(sheet, header, row, column); }
        }
    }

    /// <summary>One cell of a sheet or of its column header. A column-header cell's Value and Text
    /// are the same store as GetColumnLabel/SetColumnLabel.</summary>
    public class SheetCell
    {
        private readonly SheetView sheet;
        private readonly bool header;
        private readonly int row;
        private readonly int column;

        internal SheetCell(SheetView sheet, bool header, int row, int column)
        {
            this.sheet = sheet;
            this.header = header;
            this.row = row;
            this.column = column;
        }

        public object Value
        {
            get { return header ? sheet.GetLabelValue(row, column) : sheet.GetValue(row, column); }
            set
            {
                if (header)
                {
                    sheet.SetLabelValue(row, column, value);
                }
                else
                {
                    sheet.SetValue(row, column, value);
                }
            }
        }

        public string Text
        {
            get { return header ? sheet.GetHeaderText(row, column) : SheetView.Format(sheet.GetValue(row, column)); }
            set
            {
                if (header)
                {
                    sheet.SetLabelValue(row, column, value);
                }
                else
                {
                    sheet.SetValue(row, column, SheetView.Parse(value));
                }
            }
        }

        private int StyleRow
        {
            get { return header ? -1 - row : row; }
        }

        public Font Font
        {
            get { return sheet.GetStyle(StyleRow, column)?.Font; }
            set { sheet.EditStyle(StyleRow, column).Font = value; }
        }

        public Color ForeColor
        {
            get { CellStyle style = sheet.GetStyle(StyleRow, column); return style != null ? style.ForeColor : Color.Empty; }
            set { sheet.EditStyle(StyleRow, column).ForeColor = value; }
        }

        public CellHorizontalAlignment HorizontalAlignment
        {
            get { CellStyle style = sheet.GetStyle(StyleRow, column); return style != null ? style.Alignment : CellHorizontalAlignment.General; }
            set { sheet.EditStyle(StyleRow, column).Alignment = value; }
        }
    }

    /// <summary>The column header: its rows, the row that shows automatic text, and its cells.</summary>
    public class SheetColumnHeader
    {
        private readonly SheetView sheet;

        internal SheetColumnHeader(SheetView sheet)
        {
            this.sheet = sheet;
            Cells = new SheetCells(sheet, true);
        }

        public HeaderAutoText AutoText
        {
            get { return autoText; }
            set { autoText = value; sheet.Owner?.SheetChanged(sheet); }
        }
        private HeaderAutoText autoText;

        /// <summary>The header row that shows the automatic text.</summary>
        public int AutoTextIndex
        {
            get { return autoTextIndex; }
            set { autoTextIndex = value; sheet.Owner?.SheetChanged(sheet); }
        }
        private int autoTextIndex;

        public int RowCount
        {
            get { return sheet.ColumnHeaderRowCount; }
            set { sheet.ColumnHeaderRowCount = value; }
        }

        public SheetCells Cells { get; }
    }

    /// <summary>The row header: its columns (0 hides it); it shows the row numbers from 1.</summary>
    public class SheetRowHeader
    {
        private readonly SheetView sheet;

        internal SheetRowHeader(SheetView sheet)
        {
            this.sheet = sheet;
            Columns = new SheetColumnCollection(sheet);
        }

        public int ColumnCount
        {
            get { return columnCount; }
            set { columnCount = Math.Max(0, value); sheet.Owner?.SheetLayoutChanged(sheet); }
        }
        private int columnCount;

        public SheetColumnCollection Columns { get; }

        internal int Width
        {
            get
            {
                int width = 0;
                for (int i = 0; i < columnCount; i++)
                {
                    width += Columns[i].Width;
                }
                return width;
            }
        }
    }

    /// <summary>The row header's columns; a column not yet asked for takes the Default's settings.</summary>
    public class SheetColumnCollection
    {
        internal const int DefaultRowHeaderWidth = 40;
        private readonly SheetView sheet;
        private readonly Dictionary<int, SheetColumn> columns = new Dictionary<int, SheetColumn>();

        internal SheetColumnCollection(SheetView sheet)
        {
            this.sheet = sheet;
            Default = new SheetColumn(-1, DefaultRowHeaderWidth) { Owner = sheet };
        }

        public SheetColumn this[int index]
        {
            get
            {
                SheetColumn column;
                if (!columns.TryGetValue(index, out column))
                {
                    columns[index] = column = new SheetColumn(index, Default.Width) { Resizable = Default.Resizable, Owner = sheet };
                }
                return column;
            }
        }

        public SheetColumn Default { get; private set; }

        internal void Clear()
        {
            columns.Clear();
            Default = new SheetColumn(-1, DefaultRowHeaderWidth) { Owner = sheet };
        }
    }

    /// <summary>A column: of the row header, or the sheet's active column.</summary>
    public class SheetColumn
    {
        private int width;
        internal SheetView Owner;

        internal SheetColumn(int index, int width)
        {
            Index = index;
            this.width = width;
            Resizable = true;
        }

        public int Index { get; }

        public bool Resizable { get; set; }

        public int Width
        {
            get { return width; }
            set { width = Math.Max(0, value); Owner?.Owner?.SheetLayoutChanged(Owner); }
        }
    }

    /// <summary>The sheet's default style; its alignment applies to cells without their own.</summary>
    public class SheetStyle
    {
        private readonly SheetView sheet;

        internal SheetStyle(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public CellHorizontalAlignment HorizontalAlignment
        {
            get { return horizontalAlignment; }
            set { horizontalAlignment = value; sheet.Owner?.SheetChanged(sheet); }
        }
        private CellHorizontalAlignment horizontalAlignment;

        /// <summary>The name of the style this one is based on; stored only.</summary>
        public string Parent { get; set; }
    }

    /// <summary>Print settings: Preview shows a print preview before printing.</summary>
    public class SheetPrintInfo
    {
        public bool Preview { get; set; }
    }

    /// <summary>The sheet's models; only the data model is used.</summary>
    public class SheetModels
    {
        internal SheetModels(SheetView sheet)
        {
            Data = new SheetDataModel(sheet);
        }

        public SheetDataModel Data { get; }
    }

    /// <summary>The sheet's cell values.</summary>
    public class SheetDataModel
    {
        private readonly SheetView sheet;

        internal SheetDataModel(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public object GetValue(int row, int column)
        {
            return sheet.GetValue(row, column);
        }

        /// <summary>True when no cell holds a value.</summary>
        public bool IsEmpty()
        {
            return sheet.ValueCount == 0;
        }
    }
}
