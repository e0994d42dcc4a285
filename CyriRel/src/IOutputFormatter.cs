/*
 * Declares the printing operations a report output accepts. These cover blank, warning, message
 * and suggestion lines, and general rows with per-cell merge, font, color and alignment settings.
 * They also cover titled data matrices, headings and subheadings, and fixed two- to six-column
 * lines.
 */
using System.Drawing;

namespace CyriRel
{
    public interface IOutputFormatter
    {
        void PrintBlankLine(int width);
        void PrintWarningLine(string WarningStr);
        /// <summary>
        /// Alignment is passed as a single char; which characters are accepted is up to the
        /// implementation.
        /// </summary>
        void PrintMessageLine(int width, System.Drawing.FontStyle fontStyle, System.Drawing.Color color, char align, string MessageStr);
        void PrintSuggestion(string SuggestionStr);
        void PrintLine(object[] objArray, int[] mergeCellsArray, System.Drawing.FontStyle[] fontStyleArray, System.Drawing.Color[] foreColorArray, char[] alignArray);
        /// <summary>
        /// Overload without font style and color arrays, for rows that need only merging and
        /// alignment.
        /// </summary>
        void PrintLine(object[] objArray, int[] mergeCellsArray, char[] alignArray);
        void PrintDataMatrix(string TitleStr, int n, int p, string[] varNames, double[,] dataMatrix);
        void PrintDataMatrix(string TitleStr, int n, int p, string[] colNames, string[] rowNames, double[,] dataMatrix);
        /// <summary>
        /// The three matrix overloads differ by the labels sent with the matrix: variable names
        /// only; column and row names; or a first-column title plus row and variable names.
        /// </summary>
        void PrintDataMatrix(string TitleStr, int n, int p, string col_1_Title, string[] rowNames, string[] varNames, double[,] dataMatrix);
        void PrintHeading(string header, int mergeCells, System.Drawing.Color foreColor);
        void PrintSubHeading(string subHeader);
        void PrintSubHeading(string subHeader, int mergeCells, System.Drawing.Color foreColor);
        void PrintHeaderLine(string DescriptionStr, string SelectedValueStr);
        void PrintHeaderTitle(int left_cells, int Title_Cells, string TitleStr);
        void PrintHeaderLine(int left_cells, int title_cells, string DescriptionStr, string SelectedValueStr);
        void PrintTitleLine(int width, string TitleStr);
        /// <summary>
        /// Each fixed-width line method takes the merge layout as an array, followed by one string
        /// per column.
        /// </summary>
        void PrintTwoColumnLine(int[] mergeCells_Array, string DescriptionStr, string value);
        void PrintThreeColumnLine(int[] mergeCells_Array, string DescriptionStr, string value1, string value2);
        void PrintFourColumnLine(int[] mergeCells_Array, string column1, string column2, string column3, string column4);
        void PrintFiveColumnLine(int[] mergeCells_Array, string column1, string column2, string column3, string column4, string column5);
        void PrintSixColumnLine(int[] mergeCells_Array, string column1, string column2, string column3, string column4, string column5, string column6);
    }
}
