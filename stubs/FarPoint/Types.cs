// A stand-in for the commercial spreadsheet control FarPoint Spread: the enums, delegates and
// event arguments the program uses, and one public type in each namespace the program imports
// without using anything from it.
using System;

namespace FarPoint.Win
{
    /// <summary>Keeps the namespace FarPoint.Win, which the program imports but does not use.</summary>
    public static class WinNamespace
    {
    }
}

namespace FarPoint.Win.Spread.CellType
{
    /// <summary>Keeps the namespace, which the program imports but does not use: every cell has the
    /// general type, whose editor stores numbers as double and other text as string.</summary>
    public static class CellTypeNamespace
    {
    }
}

namespace FarPoint.Win.Spread.Sorting
{
    /// <summary>Keeps the namespace, which the program imports but does not use.</summary>
    public static class SortingNamespace
    {
    }
}

namespace FarPoint.CalcEngine
{
    /// <summary>Keeps the namespace, which the program imports but does not use: there are no formulas.</summary>
    public static class CalcEngineNamespace
    {
    }
}

namespace FarPoint.Win.Spread.Model
{
    /// <summary>How cell references are written; stored only, since no formulas are used.</summary>
    public enum ReferenceStyle
    {
        A1,
        R1C1
    }

    /// <summary>Which header rows a text or Excel file carries besides the data.</summary>
    public enum IncludeHeaders
    {
        /// <summary>Data cells only.</summary>
        None,
        /// <summary>The column header rows that hold labels (all but the automatic-text row) come first.</summary>
        ColumnHeadersCustomOnly
    }
}

namespace FarPoint.Win.Spread
{
    /// <summary>What counts as non-empty for GetLastNonEmptyRow/Column.</summary>
    public enum NonEmptyItemFlag
    {
        /// <summary>A data cell holding a value.</summary>
        Data
    }

    /// <summary>What the automatic-text row of the column header shows.</summary>
    public enum HeaderAutoText
    {
        Blank,
        Numbers
    }

    /// <summary>Horizontal alignment of a cell's text. General puts numbers right and text left.</summary>
    public enum CellHorizontalAlignment
    {
        General,
        Left,
        Right,
        Center
    }

    /// <summary>Which key map applies: the grid's own focus, or a child (the cell editor) focused.</summary>
    public enum InputMapMode
    {
        WhenFocused,
        WhenAncestorOfFocused
    }

    public delegate void ChangeEventHandler(object sender, ChangeEventArgs e);

    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);

    /// <summary>Raised after the user changed cell values (edit, paste, cut, clear).</summary>
    public class ChangeEventArgs : EventArgs
    {
        internal ChangeEventArgs()
        {
        }
    }

    /// <summary>Raised after the user clicked a cell or a header.</summary>
    public class CellClickEventArgs : EventArgs
    {
        internal CellClickEventArgs()
        {
        }
    }
}
