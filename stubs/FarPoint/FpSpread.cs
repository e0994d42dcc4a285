// A stand-in for the commercial spreadsheet control FarPoint Spread: the control. It paints its
// first sheet itself (cells with their fonts, colours, alignment and spans, the column-header
// rows and the row header) over the sparse sheet model, edits the active cell in a TextBox and
// runs keys through its input maps. It paints the grid itself rather than hosting a
// DataGridView in virtual mode: under Mono a DataGridView keeps an object per row and cell, and
// sizing one to 65536 x 256 took 22 seconds and 2.9 GB.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FarPoint.Win.Spread
{
    public partial class FpSpread : Control, ISupportInitialize
    {
        /// <summary>
        /// Every row is this many pixels high in this stub, so painting, hit testing and scrolling
        /// all work in whole multiples of it; Spread lets each row have its own height.
        /// </summary>
        internal const int RowHeight = 20;

        private readonly SheetViewCollection sheets;
        private readonly VScrollBar vbar = new VScrollBar();
        private readonly HScrollBar hbar = new HScrollBar();
        private readonly TextBox editor = new TextBox();
        private readonly InputMap focusedMap = new InputMap();
        private readonly InputMap ancestorMap = new InputMap();
        private bool editing;
        private SheetView editSheet;
        private int editRow;
        private int editCol;
        private int topRow;
        private int leftCol;
        private bool updatingBars;
        private bool invalidatePending;
        private bool selecting;
        private int resizeCol = -1;
        private int resizeStartX;
        private int resizeStartWidth;

        public FpSpread()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            TabStop = true;
            BackColor = SystemColors.Window;
            sheets = new SheetViewCollection(this);
            editor.BorderStyle = BorderStyle.None;
            editor.Visible = false;
            editor.Leave += (sender, e) => EndEdit(true);
            vbar.ValueChanged += (sender, e) => { if (!updatingBars) { EndEdit(true); topRow = vbar.Value; Invalidate(); } };
            hbar.ValueChanged += (sender, e) => { if (!updatingBars) { EndEdit(true); leftCol = hbar.Value; Invalidate(); } };
            Controls.Add(vbar);
            Controls.Add(hbar);
            Controls.Add(editor);
            // The focused map starts here with only these four keys. Tab, Enter, the arrows,
            // paging, Home, Ctrl+Home and F2 are fixed cases in ProcessCmdKey, and they apply only
            // when no mapping for the key is found. A Put for one of those keys therefore takes
            // their place. In Spread, the default input maps hold the navigation keys as well.
            focusedMap.Put(new Keystroke(Keys.C, Keys.Control), SpreadActions.ClipboardCopy);
            focusedMap.Put(new Keystroke(Keys.X, Keys.Control), SpreadActions.ClipboardCutDataOnly);
            focusedMap.Put(new Keystroke(Keys.V, Keys.Control), SpreadActions.ClipboardPasteValues);
            focusedMap.Put(new Keystroke(Keys.Delete, Keys.None), SpreadActions.ClearCell);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            UpdateScrollBars();
        }

        /// <summary>The sheets; a new spread has none, and an index past the last one throws.</summary>
        public SheetViewCollection Sheets
        {
            get { return sheets; }
        }

        /// <summary>The sheet shown: the first one, or null when there is none.</summary>
        public SheetView ActiveSheet
        {
            // This stub always shows and returns the first sheet and has no way to choose another.
            // Spread has an ActiveSheetIndex that selects which sheet is active and shown.
            get { return sheets.Count > 0 ? sheets[0] : null; }
        }

        /// <summary>Typing into a cell that is not being edited replaces its text instead of appending to it.</summary>
        public bool EditModeReplace { get; set; }

        public event ChangeEventHandler Change;

        public event CellClickEventHandler CellClick;

        public InputMap GetInputMap(InputMapMode mode)
        {
            return mode == InputMapMode.WhenFocused ? focusedMap : ancestorMap;
        }

        /// <summary>Scrolls row to the top of the view; a row past the end scrolls as far as it can.</summary>
        public void SetViewportTopRow(int viewport, int row)
        {
            // The viewport argument is ignored here, because this stub has a single view. Spread
            // scrolls only the viewport that the argument names.
            SetTopRow(row);
        }

        public void SetViewportTopRow(int rowViewport, int columnViewport, int row)
        {
            // Both viewport arguments are ignored here, as in the overload above, and the single
            // view is scrolled. Spread scrolls the named row and column viewport.
            SetTopRow(row);
        }

        #region notifications from the sheets

        internal void SheetChanged(SheetView sheet)
        {
            if (sheet == ActiveSheet && !invalidatePending && IsHandleCreated)
            {
                invalidatePending = true;
                Invalidate();
            }
        }

        internal void SheetLayoutChanged(SheetView sheet)
        {
            if (sheet == ActiveSheet)
            {
                UpdateScrollBars();
                SheetChanged(sheet);
            }
        }

        internal void SheetsChanged()
        {
            topRow = leftCol = 0;
            UpdateScrollBars();
            SheetChanged(ActiveSheet);
        }

        internal void RaiseChange()
        {
            Change?.Invoke(this, new ChangeEventArgs());
        }

        #endregion

        #region layout and scrolling

        private Rectangle ViewArea
        {
            get
            {
                return new Rectangle(0, 0, Math.Max(0, ClientSize.Width - vbar.Width), Math.Max(0, ClientSize.Height - hbar.Height));
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int w = SystemInformation.VerticalScrollBarWidth, h = SystemInformation.HorizontalScrollBarHeight;
            vbar.SetBounds(ClientSize.Width - w, 0, w, Math.Max(0, ClientSize.Height - h));
            hbar.SetBounds(0, ClientSize.Height - h, Math.Max(0, ClientSize.Width - w), h);
            UpdateScrollBars();
        }

        private int VisibleRows(SheetView s)
        {
            return Math.Max(1, (ViewArea.Height - s.ColumnHeaderRowCount * RowHeight) / RowHeight);
        }

        private void UpdateScrollBars()
        {
            SheetView s = ActiveSheet;
            updatingBars = true;
            if (s == null)
            {
                vbar.Enabled = hbar.Enabled = false;
            }
            else
            {
                vbar.Enabled = hbar.Enabled = true;
                topRow = Math.Max(0, Math.Min(topRow, s.RowCount - 1));
                leftCol = Math.Max(0, Math.Min(leftCol, s.ColumnCount - 1));
                vbar.Minimum = hbar.Minimum = 0;
                vbar.Value = Math.Min(vbar.Value, topRow);
                vbar.Maximum = Math.Max(0, s.RowCount - 1);
                vbar.LargeChange = VisibleRows(s);
                vbar.SmallChange = 1;
                vbar.Value = topRow;
                hbar.Value = Math.Min(hbar.Value, leftCol);
                hbar.Maximum = Math.Max(0, s.ColumnCount - 1);
                hbar.LargeChange = Math.Max(1, (ViewArea.Width - s.RowHeader.Width) / SheetView.DefaultColumnWidth);
                hbar.SmallChange = 1;
                hbar.Value = leftCol;
            }
            updatingBars = false;
        }

        private void SetTopRow(int row)
        {
            SheetView s = ActiveSheet;
            topRow = s == null ? 0 : Math.Max(0, Math.Min(row, s.RowCount - 1));
            UpdateScrollBars();
            Invalidate();
        }

        private void EnsureVisible(int row, int col)
        {
            SheetView s = ActiveSheet;
            if (row < topRow)
            {
                topRow = row;
            }
            else if (row >= topRow + VisibleRows(s))
            {
                topRow = row - VisibleRows(s) + 1;
            }
            if (col < leftCol)
            {
                leftCol = col;
            }
            else
            {
                while (leftCol < col && ColumnLeft(s, col) + s.ColumnWidth(col) > ViewArea.Right)
                {
                    leftCol++;
                }
            }
            UpdateScrollBars();
        }

        private int ColumnLeft(SheetView s, int col)
        {
            int x = s.RowHeader.Width;
            for (int c = leftCol; c < col; c++)
            {
                x += s.ColumnWidth(c);
            }
            return x;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            EndEdit(true);
            SetTopRow(topRow - e.Delta / 120 * 3);
        }

        #endregion

        #region painting

        protected override void OnPaint(PaintEventArgs e)
        {
            invalidatePending = false;
            base.OnPaint(e);
            e.Graphics.Clear(BackColor);
            SheetView s = ActiveSheet;
            if (s != null)
            {
                Render(e.Graphics, s, ViewArea, topRow, leftCol, s.RowCount, s.ColumnCount, true);
            }
        }

        /// <summary>Draws the sheet's column header, row header and cells into bounds, with
        /// (firstRow, firstCol) at the top left of the cells and rows/columns stopping before the
        /// limits. On screen the last row and column may be cut off and the selection is shown; on
        /// paper only whole ones are drawn. Returns how many columns (Width) and rows (Height) were
        /// drawn whole, at least one of each.</summary>
        internal Size Render(Graphics g, SheetView s, Rectangle bounds, int firstRow, int firstCol, int rowLimit, int colLimit, bool screen)
        {
            int headerHeight = s.ColumnHeaderRowCount * RowHeight;
            int rowHeaderWidth = s.RowHeader.Width;
            List<int> cols = new List<int>(), colX = new List<int>();
            int x = bounds.Left + rowHeaderWidth, wholeCols = 0;
            for (int c = firstCol; c < colLimit && x < bounds.Right; c++)
            {
                bool whole = x + s.ColumnWidth(c) <= bounds.Right;
                if (!whole && !screen && cols.Count > 0)
                {
                    break;
                }
                cols.Add(c);
                colX.Add(x);
                x += s.ColumnWidth(c);
                wholeCols += whole ? 1 : 0;
            }
            List<int> rows = new List<int>();
            int y = bounds.Top + headerHeight, wholeRows = 0;
            for (int r = firstRow; r < rowLimit && y < bounds.Bottom; r++)
            {
                bool whole = y + RowHeight <= bounds.Bottom;
                if (!whole && !screen && rows.Count > 0)
                {
                    break;
                }
                rows.Add(r);
                y += RowHeight;
                wholeRows += whole ? 1 : 0;
            }

            using (Pen grid = new Pen(Color.FromArgb(208, 215, 229)))
            using (Pen headerLine = new Pen(SystemColors.ControlDark))
            using (Brush headerBrush = new SolidBrush(SystemColors.Control))
            using (Brush selectedBrush = new SolidBrush(Color.FromArgb(204, 224, 255)))
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.None })
            {
                // cells; a span is drawn once, across all its cells
                GraphicsState state = g.Save();
                g.SetClip(Rectangle.FromLTRB(bounds.Left + rowHeaderWidth, bounds.Top + headerHeight, Math.Min(x, bounds.Right), Math.Min(y, bounds.Bottom)), CombineMode.Intersect);
                Rectangle selection = screen ? s.Selection : Rectangle.Empty;
                Rectangle activeBounds = Rectangle.Empty;
                HashSet<long> drawnSpans = new HashSet<long>();
                for (int i = 0; i < rows.Count; i++)
                {
                    for (int j = 0; j < cols.Count; j++)
                    {
                        int r = rows[i], c = cols[j];
                        Rectangle cell = new Rectangle(colX[j], bounds.Top + headerHeight + i * RowHeight, s.ColumnWidth(c), RowHeight);
                        int anchorRow, anchorCol;
                        Size span;
                        if (s.TryGetSpan(r, c, out anchorRow, out anchorCol, out span))
                        {
                            if (!drawnSpans.Add(SheetView.Key(anchorRow, anchorCol)))
                            {
                                continue;
                            }
                            int left = cell.Left, width = 0;
                            for (int k = anchorCol; k < c; k++)
                            {
                                left -= s.ColumnWidth(k);
                            }
                            for (int k = anchorCol; k < anchorCol + span.Width; k++)
                            {
                                width += s.ColumnWidth(k);
                            }
                            cell = new Rectangle(left, cell.Top - (r - anchorRow) * RowHeight, width, span.Height * RowHeight);
                            r = anchorRow;
                            c = anchorCol;
                        }
                        bool active = screen && r == s.ActiveRow && c == s.ActiveCol;
                        if (!active && selection.Contains(c, r))
                        {
                            g.FillRectangle(selectedBrush, cell);
                        }
                        g.DrawLine(grid, cell.Right - 1, cell.Top, cell.Right - 1, cell.Bottom - 1);
                        g.DrawLine(grid, cell.Left, cell.Bottom - 1, cell.Right - 1, cell.Bottom - 1);
                        DrawCellText(g, s, r, c, cell, format);
                        if (active)
                        {
                            activeBounds = cell;
                        }
                    }
                }
                if (!activeBounds.IsEmpty)
                {
                    using (Pen activePen = new Pen(SystemColors.Highlight, 2))
                    {
                        g.DrawRectangle(activePen, activeBounds.Left + 1, activeBounds.Top + 1, activeBounds.Width - 2, activeBounds.Height - 2);
                    }
                }
                g.Restore(state);

                // column header rows, row header, corner
                format.Alignment = StringAlignment.Center;
                for (int hr = 0; hr < s.ColumnHeaderRowCount; hr++)
                {
                    for (int j = 0; j < cols.Count; j++)
                    {
                        Rectangle cell = new Rectangle(colX[j], bounds.Top + hr * RowHeight, s.ColumnWidth(cols[j]), RowHeight);
                        DrawHeaderCell(g, cell, s.GetHeaderText(hr, cols[j]), headerBrush, headerLine, format);
                    }
                }
                if (rowHeaderWidth > 0)
                {
                    for (int i = 0; i < rows.Count; i++)
                    {
                        Rectangle cell = new Rectangle(bounds.Left, bounds.Top + headerHeight + i * RowHeight, rowHeaderWidth, RowHeight);
                        DrawHeaderCell(g, cell, (rows[i] + 1).ToString(), headerBrush, headerLine, format);
                    }
                }
                if (rowHeaderWidth > 0 && headerHeight > 0)
                {
                    DrawHeaderCell(g, new Rectangle(bounds.Left, bounds.Top, rowHeaderWidth, headerHeight), "", headerBrush, headerLine, format);
                }
            }
            return new Size(Math.Max(1, wholeCols), Math.Max(1, wholeRows));
        }

        private void DrawHeaderCell(Graphics g, Rectangle cell, string text, Brush back, Pen line, StringFormat format)
        {
            g.FillRectangle(back, cell);
            g.DrawLine(line, cell.Right - 1, cell.Top, cell.Right - 1, cell.Bottom - 1);
            g.DrawLine(line, cell.Left, cell.Bottom - 1, cell.Right - 1, cell.Bottom - 1);
            if (text.Length > 0)
            {
                using (Brush brush = new SolidBrush(ForeColor))
                {
                    g.DrawString(text, Font, brush, new RectangleF(cell.Left + 2, cell.Top, cell.Width - 4, cell.Height), format);
                }
            }
        }

        private void DrawCellText(Graphics g, SheetView s, int row, int col, Rectangle cell, StringFormat format)
        {
            object value = s.GetValue(row, col);
            if (value == null)
            {
                return;
            }
            CellStyle style = s.GetStyle(row, col);
            CellHorizontalAlignment align = style != null && style.Alignment != CellHorizontalAlignment.General
                ? style.Alignment : s.DefaultStyle.HorizontalAlignment;
            if (align == CellHorizontalAlignment.General)
            {
                align = SheetView.IsNumber(value) ? CellHorizontalAlignment.Right : CellHorizontalAlignment.Left;
            }
            format.Alignment = align == CellHorizontalAlignment.Right ? StringAlignment.Far
                : align == CellHorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
            Color color = style != null && !style.ForeColor.IsEmpty ? style.ForeColor : ForeColor;
            using (Brush brush = new SolidBrush(color))
            {
                g.DrawString(SheetView.Format(value), style?.Font ?? Font, brush,
                    new RectangleF(cell.Left + 2, cell.Top, cell.Width - 5, cell.Height), format);
            }
        }

        #endregion

        #region mouse

        private enum Hit
        {
            None,
            Corner,
            ColumnHeader,
            RowHeader,
            Cell
        }

        private Hit HitTest(Point p, out int row, out int col)
        {
            SheetView s = ActiveSheet;
            row = col = -1;
            if (s == null || !ViewArea.Contains(p))
            {
                return Hit.None;
            }
            int headerHeight = s.ColumnHeaderRowCount * RowHeight;
            int x = s.RowHeader.Width;
            if (p.X >= x)
            {
                for (int c = leftCol; c < s.ColumnCount && x < ViewArea.Right; c++)
                {
                    x += s.ColumnWidth(c);
                    if (p.X < x)
                    {
                        col = c;
                        break;
                    }
                }
                if (col < 0)
                {
                    return Hit.None;
                }
            }
            if (p.Y >= headerHeight)
            {
                row = topRow + (p.Y - headerHeight) / RowHeight;
                if (row >= s.RowCount)
                {
                    return Hit.None;
                }
            }
            if (row < 0)
            {
                return col < 0 ? Hit.Corner : Hit.ColumnHeader;
            }
            return col < 0 ? Hit.RowHeader : Hit.Cell;
        }

        /// <summary>The column whose right border in the column header is under p, or -1.</summary>
        private int BorderAt(Point p)
        {
            SheetView s = ActiveSheet;
            if (s == null || p.Y >= s.ColumnHeaderRowCount * RowHeight)
            {
                return -1;
            }
            int x = s.RowHeader.Width;
            for (int c = leftCol; c < s.ColumnCount && x < ViewArea.Right; c++)
            {
                x += s.ColumnWidth(c);
                if (Math.Abs(p.X - x) <= 3)
                {
                    return c;
                }
            }
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            EndEdit(true);
            Focus();
            SheetView s = ActiveSheet;
            if (s == null)
            {
                return;
            }
            int border = BorderAt(e.Location);
            if (border >= 0 && e.Button == MouseButtons.Left)
            {
                resizeCol = border;
                resizeStartX = e.X;
                resizeStartWidth = s.ColumnWidth(border);
                return;
            }
            int row, col;
            Hit hit = HitTest(e.Location, out row, out col);
            bool shift = (ModifierKeys & Keys.Shift) != 0;
            // A right click inside the selection keeps it, for the context menu.
            Rectangle sel = s.Selection;
            bool keep = e.Button == MouseButtons.Right &&
                ((hit == Hit.Cell && sel.Contains(col, row)) ||
                 (hit == Hit.ColumnHeader && s.Kind == SelectKind.Columns && col >= sel.Left && col < sel.Right) ||
                 (hit == Hit.RowHeader && s.Kind == SelectKind.Rows && row >= sel.Top && row < sel.Bottom));
            if (!keep)
            {
                switch (hit)
                {
                    case Hit.Cell:
                        if (shift && s.Kind == SelectKind.Cells)
                        {
                            s.Extend(row, col);
                        }
                        else
                        {
                            s.SetActive(row, col, SelectKind.Cells);
                        }
                        selecting = e.Button == MouseButtons.Left;
                        break;
                    case Hit.ColumnHeader:
                        if (shift && s.Kind == SelectKind.Columns)
                        {
                            s.Extend(0, col);
                        }
                        else
                        {
                            s.SetActive(0, col, SelectKind.Columns);
                        }
                        break;
                    case Hit.RowHeader:
                        if (shift && s.Kind == SelectKind.Rows)
                        {
                            s.Extend(row, 0);
                        }
                        else
                        {
                            s.SetActive(row, 0, SelectKind.Rows);
                        }
                        break;
                    case Hit.Corner:
                        s.SetActive(0, 0, SelectKind.All);
                        break;
                }
            }
            Invalidate();
            if (hit != Hit.None)
            {
                CellClick?.Invoke(this, new CellClickEventArgs());
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SheetView s = ActiveSheet;
            if (s == null)
            {
                return;
            }
            if (resizeCol >= 0)
            {
                s.widths[resizeCol] = Math.Max(8, resizeStartWidth + e.X - resizeStartX);
                UpdateScrollBars();
                Invalidate();
                return;
            }
            Cursor = BorderAt(e.Location) >= 0 ? Cursors.VSplit : Cursors.Default;
            int row, col;
            if (selecting && e.Button == MouseButtons.Left && HitTest(e.Location, out row, out col) == Hit.Cell &&
                (row != s.ExtentRow || col != s.ExtentCol))
            {
                s.Extend(row, col);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            selecting = false;
            resizeCol = -1;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int row, col;
            if (HitTest(e.Location, out row, out col) == Hit.Cell)
            {
                BeginEdit(false, null);
            }
        }

        #endregion

        #region keys and editing

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            SheetView s = ActiveSheet;
            if (s != null && editing)
            {
                SpreadActions action = ancestorMap.Find(keyData);
                if (action != null)
                {
                    EndEdit(true);
                    action.Run(this);
                    return true;
                }
                switch (keyData)
                {
                    case Keys.Escape:
                        EndEdit(false);
                        return true;
                    case Keys.Enter:
                        EndEdit(true);
                        return true;
                    case Keys.Tab:
                    case Keys.Shift | Keys.Tab:
                    case Keys.Up:
                    case Keys.Down:
                        EndEdit(true);
                        break;
                    default:
                        return base.ProcessCmdKey(ref msg, keyData);
                }
            }
            if (s != null && !editing)
            {
                SpreadActions action = focusedMap.Find(keyData);
                if (action != null)
                {
                    action.Run(this);
                    return true;
                }
                bool extend = (keyData & Keys.Shift) != 0;
                switch (keyData)
                {
                    case Keys.Tab:
                        Move(0, 1, false);
                        return true;
                    case Keys.Shift | Keys.Tab:
                        Move(0, -1, false);
                        return true;
                    case Keys.Enter:
                        Move(1, 0, false);
                        return true;
                    case Keys.F2:
                        BeginEdit(false, null);
                        return true;
                    case Keys.Control | Keys.Home:
                        s.SetActive(0, 0, SelectKind.Cells);
                        EnsureVisible(0, 0);
                        Invalidate();
                        return true;
                }
                switch (keyData & ~Keys.Shift)
                {
                    case Keys.Up:
                        Move(-1, 0, extend);
                        return true;
                    case Keys.Down:
                        Move(1, 0, extend);
                        return true;
                    case Keys.Left:
                        Move(0, -1, extend);
                        return true;
                    case Keys.Right:
                        Move(0, 1, extend);
                        return true;
                    case Keys.PageUp:
                        Move(-VisibleRows(s), 0, extend);
                        return true;
                    case Keys.PageDown:
                        Move(VisibleRows(s), 0, extend);
                        return true;
                    case Keys.Home:
                        Move(0, -(extend ? s.ExtentCol : s.ActiveCol), extend);
                        return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!editing && ActiveSheet != null && !char.IsControl(e.KeyChar))
            {
                BeginEdit(EditModeReplace, e.KeyChar.ToString());
                e.Handled = true;
            }
        }

        /// <summary>Moves the active cell, or with extend the far corner of the selection, by (rows, cols).</summary>
        internal void Move(int rows, int cols, bool extend)
        {
            SheetView s = ActiveSheet;
            if (s == null)
            {
                return;
            }
            if (extend)
            {
                if (s.Kind != SelectKind.Cells)
                {
                    s.Kind = SelectKind.Cells;
                    s.ExtentRow = s.ActiveRow;
                    s.ExtentCol = s.ActiveCol;
                }
                s.Extend(s.ExtentRow + rows, s.ExtentCol + cols);
                EnsureVisible(s.ExtentRow, s.ExtentCol);
            }
            else
            {
                int anchorRow, anchorCol;
                Size span;
                int step = cols;
                if (cols > 0 && s.TryGetSpan(s.ActiveRow, s.ActiveCol, out anchorRow, out anchorCol, out span))
                {
                    step = span.Width;
                }
                if (rows > 0 && s.TryGetSpan(s.ActiveRow, s.ActiveCol, out anchorRow, out anchorCol, out span))
                {
                    rows = Math.Max(rows, span.Height);
                }
                s.SetActive(s.ActiveRow + rows, s.ActiveCol + step, SelectKind.Cells);
                EnsureVisible(s.ActiveRow, s.ActiveCol);
            }
            Invalidate();
        }

        private Rectangle CellBounds(SheetView s, int row, int col)
        {
            int anchorRow, anchorCol;
            Size span;
            s.TryGetSpan(row, col, out anchorRow, out anchorCol, out span);
            int width = 0;
            for (int k = anchorCol; k < anchorCol + span.Width; k++)
            {
                width += s.ColumnWidth(k);
            }
            return new Rectangle(ColumnLeft(s, anchorCol), s.ColumnHeaderRowCount * RowHeight + (anchorRow - topRow) * RowHeight, width, span.Height * RowHeight);
        }

        /// <summary>Opens the editor on the active cell, emptied when replace is set, with typed appended.</summary>
        private void BeginEdit(bool replace, string typed)
        {
            SheetView s = ActiveSheet;
            if (s == null || editing)
            {
                return;
            }
            EnsureVisible(s.ActiveRow, s.ActiveCol);
            editSheet = s;
            editRow = s.ActiveRow;
            editCol = s.ActiveCol;
            Rectangle cell = CellBounds(s, editRow, editCol);
            CellStyle style = s.GetStyle(editRow, editCol);
            editor.Font = style?.Font ?? Font;
            editor.Text = (replace ? "" : SheetView.Format(s.GetValue(editRow, editCol))) + typed;
            editor.SetBounds(cell.Left + 2, cell.Top + (cell.Height - editor.PreferredHeight) / 2 + 1, Math.Max(8, cell.Width - 5), editor.PreferredHeight);
            editing = true;
            editor.Visible = true;
            editor.Focus();
            editor.SelectionStart = editor.Text.Length;
            editor.SelectionLength = 0;
            Invalidate();
        }

        /// <summary>Closes the editor; with commit its text goes into the cell (number, text or empty)
        /// and Change is raised when the value differs.</summary>
        private void EndEdit(bool commit)
        {
            if (!editing)
            {
                return;
            }
            editing = false;
            string text = editor.Text;
            bool hadFocus = editor.Focused;
            editor.Visible = false;
            if (hadFocus)
            {
                Focus();
            }
            if (commit)
            {
                object value = SheetView.Parse(text);
                if (!Equals(value, editSheet.GetValue(editRow, editCol)))
                {
                    editSheet.SetValue(editRow, editCol, value);
                    RaiseChange();
                }
            }
            Invalidate();
        }

        #endregion
    }

    /// <summary>The spread's sheets in order.</summary>
    public class SheetViewCollection
    {
        private readonly FpSpread owner;
        private readonly List<SheetView> list = new List<SheetView>();

        internal SheetViewCollection(FpSpread owner)
        {
            this.owner = owner;
        }

        /// <summary>The sheet at index; past the last sheet this throws ArgumentOutOfRangeException.</summary>
        public SheetView this[int index]
        {
            get { return list[index]; }
        }

        public void AddRange(SheetView[] sheets)
        {
            foreach (SheetView sheet in sheets)
            {
                sheet.Owner = owner;
                list.Add(sheet);
            }
            owner.SheetsChanged();
        }

        internal int Count
        {
            get { return list.Count; }
        }

        internal void Clear()
        {
            foreach (SheetView sheet in list)
            {
                sheet.Owner = null;
            }
            list.Clear();
            owner.SheetsChanged();
        }
    }

    /// <summary>A key with its modifiers.</summary>
    public class Keystroke
    {
        public Keystroke(Keys keyCode, Keys modifiers)
        {
            KeyData = keyCode | modifiers;
        }

        internal Keys KeyData { get; }
    }

    /// <summary>Keys mapped to spread actions.</summary>
    public class InputMap
    {
        private readonly Dictionary<Keys, SpreadActions> map = new Dictionary<Keys, SpreadActions>();

        public void Put(Keystroke keystroke, SpreadActions action)
        {
            map[keystroke.KeyData] = action;
        }

        internal SpreadActions Find(Keys keyData)
        {
            SpreadActions action;
            return map.TryGetValue(keyData, out action) ? action : null;
        }
    }

    /// <summary>The actions a key can be mapped to.</summary>
    public sealed class SpreadActions
    {
        private readonly Action<FpSpread> run;

        private SpreadActions(Action<FpSpread> run)
        {
            this.run = run;
        }

        internal void Run(FpSpread spread)
        {
            run(spread);
        }

        /// <summary>Copies the selected values to the clipboard and clears them.</summary>
        public static readonly SpreadActions ClipboardCutDataOnly = new SpreadActions(s => s.ActiveSheet?.ClipboardCut());

        public static readonly SpreadActions ClipboardCopy = new SpreadActions(s => s.ActiveSheet?.ClipboardCopy());

        /// <summary>Pastes the clipboard's values, without formatting.</summary>
        public static readonly SpreadActions ClipboardPasteValues = new SpreadActions(s => s.ActiveSheet?.ClipboardPaste());

        /// <summary>Moves the active cell one row down.</summary>
        public static readonly SpreadActions MoveToNextRow = new SpreadActions(s => s.Move(1, 0, false));

        /// <summary>Clears the values of the selected cells.</summary>
        public static readonly SpreadActions ClearCell = new SpreadActions(s => s.ActiveSheet?.ClearSelection());
    }
}
