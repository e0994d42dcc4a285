using System;
using System.Collections;
using System.Windows.Forms;


namespace CyriRel
{
    /// <summary>
    /// Compares list view items by the text of one column.
    /// </summary>
    public class CompareListViewItems : IComparer
    {
        /// <summary>
        /// Index into the item's sub-items; an index beyond the row's sub-item count throws when
        /// compared.
        /// </summary>
        public readonly int column;		// column clicked.
        public readonly bool alphabetic;	// type of comparison.

        //
        // Constructor.
        public CompareListViewItems(int columnIndex, bool alphabetic)
        {
            column = columnIndex;

            this.alphabetic = alphabetic;
        }


        /// <summary>
        /// Numeric mode parses the column text as int on every call, so empty or non-integer text
        /// throws a FormatException during the sort.
        /// </summary>
        public int Compare(Object x, Object y)
        {
            // Get the needed text.
            //
            string stringX = ((ListViewItem)x).SubItems[column].Text;
            string stringY = ((ListViewItem)y).SubItems[column].Text;

            // Compare
            //
            if (alphabetic)
            {
                // Compares with the current culture, case-sensitively.
                return (String.Compare(stringX, stringY));
            }
            else
            {
                if (int.Parse(stringX) > int.Parse(stringY)) return (1);
                if (int.Parse(stringX) < int.Parse(stringY)) return (-1);
                return (0);
            }
        }
    }
}
