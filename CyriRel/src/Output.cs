/*
 * Shows report output in an MDI child window as a formatted spread grid. Callers build a report by
 * calling the Print methods in order, and each call writes rows into sheet 0 and moves the shared
 * cursor nextPrintPos down one row per line. Every Print helper fills parallel arrays of values,
 * column spans, font styles, colors and alignment codes, then funnels into one of two core
 * PrintLine methods: one lays cells side by side, the other merges cells into spans. Loading,
 * saving and Excel export go through an OutputIOHelper that is handed the grid in the constructor.
 * Closing asks whether to save, then drops the window's entry from the parent form's list view.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using ScoutLib;
using BlockA;
using CyriRel;

namespace CyriRel
{
	/// <summary>
	/// Members in the IOutputFormatter region write the report. The rest handles the menus,
	/// printing, clipboard and window lifetime.
	/// </summary>
	public class Output : System.Windows.Forms.Form, IOutputFormatter
	{
		/// <summary>
		/// Write cursor shared by every PrintLine overload. row is the next row to fill and only
		/// ever grows. col is moved only while the merging PrintLine walks a row, and it is reset
		/// to 0 when that row ends, so between calls it is 0.
		/// </summary>
		private CELL nextPrintPos;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuSaveAs;
		private System.Windows.Forms.MenuItem menuClose;
		private System.Windows.Forms.MenuItem menuPrint;
		private System.Windows.Forms.MenuItem menuPrintPreview;
		private System.Windows.Forms.MenuItem menuEdit;
		private System.Windows.Forms.MenuItem menuCut;
		private System.Windows.Forms.MenuItem menuCopy;
		private System.Windows.Forms.MenuItem menuPaste;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuExportOutputToExcel;
        private System.Windows.Forms.MenuItem menuPrintBar;
        private System.Windows.Forms.MenuItem menuSaveBar;
        private FpSpread fpSpread1;
        /// <summary>
        /// Sheet1 is the only sheet added to the control, so the Sheets[0] used by the Print
        /// methods and this field refer to the same sheet.
        /// </summary>
        private SheetView fpSpread1_Sheet1;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Holds the file name and the modified flag and does all load, save and export. The
        /// constructor gives it the grid references before any of its file methods can be reached.
        /// </summary>
        private OutputIOHelper oioh = new OutputIOHelper();

		public Output()
		{
			// InitializeComponent must run first: it creates the spread and sheet handed to the
			// helper below, which would otherwise receive null references.
			InitializeComponent();

            this.oioh.FpSpread1_Sheet1 = this.fpSpread1_Sheet1;
            this.oioh.FpSpread1 = this.fpSpread1;
            // Moves the view's top row back to row 0, replacing the top row set inside
            // InitializeComponent, so a report is shown from its first line.
            this.fpSpread1.SetViewportTopRow(0, 0, 0);            

            // Printing starts at the top-left cell, and each printed line moves the row down by
            // one.
            nextPrintPos = new CELL(0, 0);
		}

        /// <summary>
        /// Delegates the load to the helper. Only on success is the helper's file name put into the
        /// caption; on failure the caption is left as it was and false is returned.
        /// </summary>
        public bool OutputLoadFile(string fileName)
        {
            bool retValue = this.oioh.OutputLoadFile(fileName);
            if (retValue == true)
                this.Text = oioh.FileName;
            return retValue;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer component container is released here; base.Dispose then tears down
			// the form and its controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region IOutputFormatter Members

		#region PrintXXXLine...

		/// <summary>
		/// Print a blank line spanning the given number of columns.
		/// </summary>
		public void PrintBlankLine(int width) 
		{
			// One empty cell spanning width columns. The call still advances the cursor by one
			// row, which is what produces the blank line.
			object[] objArray     = new object[]{""};
			int[] mergeCellsArray = new int[]{width};
			FontStyle[] fontStyleArray = new FontStyle[]{FontStyle.Bold};
			Color[] foreColorArray     = new Color[]{Color.Black};
			char[] alignArray     = new char[]{'c'};

			PrintLine(objArray,mergeCellsArray,fontStyleArray,foreColorArray,alignArray);
		}

		/// <summary>
		/// Print the warning string in bold red.
		/// </summary>
		/// <param name="WarningStr"></param>
		public void PrintWarningLine(string WarningStr)
		{
			// The warning occupies one merged cell 12 columns wide, the same total width as
			// PrintHeaderLine's default split of 3 plus 9 columns.
			int nColumns = 12;
			object[] objArray = new object[1];
			int[] mergeCellsArray     = new int[]{nColumns};
			FontStyle[] fontStyleArray = new FontStyle[]{FontStyle.Bold};
			Color[] foreColorArray     = new Color[]{Color.Red};
			char[]  alignArray    = new char[]{'c'};

			objArray[0] = WarningStr;
			
			PrintLine(objArray,mergeCellsArray,fontStyleArray,foreColorArray,alignArray);
		}

        /// <summary>
        /// Same layout as PrintWarningLine, bold and centered over 12 merged columns, but in blue.
        /// </summary>
        public void PrintSuggestion(string SuggestionStr)
        {
            int nColumns = 12;
            object[] objArray = new object[1];
            int[] mergeCellsArray = new int[] { nColumns };
            FontStyle[] fontStyleArray = new FontStyle[] { FontStyle.Bold };
            Color[] foreColorArray = new Color[] { Color.Blue };
            char[] alignArray = new char[] { 'c' };

            objArray[0] = SuggestionStr;

            PrintLine(objArray, mergeCellsArray, fontStyleArray, foreColorArray, alignArray);
        }

		/// <summary>
		/// Print a row of columns. 
		/// 
		/// NOTE: call this function implies the group of cells (or row) are complete and 
		/// move the cursor to the beginning of the next line.
		/// </summary>
		/// <param name="objArray"></param>
		/// <param name="fontStyleArray"></param>
		/// <param name="foreColorArray"></param>
		/// <param name="alignArray"></param>		
		public void PrintLine(object[] objArray, FontStyle[] fontStyleArray, Color[] foreColorArray, char[] alignArray) 
		{
            // Cell i is written to column i of the current row, so values always start at column 0
            // whatever nextPrintPos.col holds, and no spans are created. fontStyleArray,
            // foreColorArray and alignArray must each have at least objArray.Length entries, or
            // indexing throws.
            for (int i = 0; i < objArray.Length; i++)
            {
                // A new Font is built for every cell from the form's own font with the requested
                // style, so cells differ only in style, not in face or size.
                Font renderFont = new Font(this.Font, fontStyleArray[i]);
                Color foreColor = foreColorArray[i];
                fpSpread1.Sheets[0].SetValue(this.nextPrintPos.row, i, objArray[i]);

                this.fpSpread1.Sheets[0].Cells[
                    this.nextPrintPos.row, i].Font = (Font)renderFont;
                this.fpSpread1.Sheets[0].Cells[
                    this.nextPrintPos.row, i].ForeColor = foreColor;

                // Left is the fallback. An alignment code that matches none of the AlignMode cases
                // leaves the cell left aligned rather than taking the sheet's default right
                // alignment.
                CellHorizontalAlignment align = CellHorizontalAlignment.Left;
                switch (alignArray[i])
                {
                    case AlignMode.LEFT:
                    case AlignMode.left:
                        align = CellHorizontalAlignment.Left;
                        break;
                    case AlignMode.RIGHT:
                    case AlignMode.right:
                        align = CellHorizontalAlignment.Right;
                        break;
                    case AlignMode.CENTER:
                    case AlignMode.center:
                        align = CellHorizontalAlignment.Center;
                        break;
                }
                this.fpSpread1.Sheets[0].Cells[
                    this.nextPrintPos.row, i].HorizontalAlignment = align;
            }

            // Only the row advances. col is left alone because this overload never moves it.
            this.nextPrintPos.row++;
		}

		/// <summary>
		/// Call the base PrintLine func to print one line w/o any merging (all width=1).
		/// </summary>
		/// <param name="objArray"></param>
		/// <param name="fontStyle"></param>
		/// <param name="foreColorArray"></param>
		/// <param name="alignArray"></param>
		public void PrintLine(object[] objArray, FontStyle fontStyle, Color[] foreColorArray, char[] alignArray)
		{
			// This overload and the ones below it copy each argument given as a single value into
			// an array of objArray.Length entries, so the four-array PrintLine can be called.
			// Lines printed through them never have merged cells.
			FontStyle[] fontStyleArray = new FontStyle[objArray.Length];
			
			for (int i = 0; i < objArray.Length; i++)		fontStyleArray[i] = fontStyle;

			PrintLine(objArray, fontStyleArray, foreColorArray, alignArray);
		}
		
		/// <summary>
		/// Call the base PrintLine func to print one line w/o any merging (all width=1).		
		/// </summary>
		/// <param name="objArray"></param>
		/// <param name="fontStyleArray"></param>
		/// <param name="foreColor"></param>
		/// <param name="alignArray"></param>
		public void PrintLine(object[] objArray, FontStyle[] fontStyleArray, Color foreColor, char[] alignArray)
		{
			Color[] foreColorArray = new Color[objArray.Length];

			for (int i = 0; i < objArray.Length; i++)		foreColorArray[i] = foreColor;
			PrintLine(objArray, fontStyleArray, foreColorArray, alignArray);
		}

        /// <summary>
        /// Call the base PrintLine func to print one line w/o any merging (all width=1).		
        /// </summary>
        /// <param name="objArray"></param>
        /// <param name="fontStyleArray"></param>
        /// <param name="foreColorArray"></param>
        /// <param name="align"></param>
        public void PrintLine(object[] objArray, FontStyle[] fontStyleArray, Color[] foreColorArray, char align)
		{
			char[] alignArray  = new char[objArray.Length];

			for (int i = 0; i < objArray.Length; i++)		alignArray[i] = align;
			PrintLine(objArray, fontStyleArray, foreColorArray, alignArray);
		}
		
		/// <summary>
		/// Call the base PrintLine func to print one line w/o any merging (all width=1).		
		/// </summary>
		/// <param name="objArray"></param>
		/// <param name="fontStyle"></param>
		/// <param name="foreColorArray"></param>
		/// <param name="align"></param>
		public void PrintLine(object[] objArray, FontStyle fontStyle, Color[] foreColorArray, char align)
		{			
			FontStyle[] fontStyleArray = new FontStyle[objArray.Length];
			char[] alignArray   = new char[objArray.Length];

			for (int i = 0; i < objArray.Length; i++)		{fontStyleArray[i] = fontStyle; alignArray[i] = align;}
			
			PrintLine(objArray, fontStyleArray, foreColorArray, alignArray);
		}
		
		/// <summary>
		/// Call the base PrintLine func to print one line w/o any merging (all width=1)		
		/// </summary>
		/// <param name="objArray"></param>
		/// <param name="fontStyle"></param>
		/// <param name="foreColor"></param>
		/// <param name="alignArray"></param>
		public void PrintLine(object[] objArray, FontStyle fontStyle, Color foreColor, char[] alignArray)
		{
			FontStyle[] fontStyleArray = new FontStyle[objArray.Length];
			Color[] foreColorArray     = new Color    [objArray.Length];

			for (int i = 0; i < objArray.Length; i++)		{fontStyleArray[i] = fontStyle; foreColorArray[i] = foreColor;}

			PrintLine(objArray, fontStyleArray, foreColorArray, alignArray);
		}
		
		/// <summary>
		/// Call the base PrintLine func to print one line w/o any merging (all width=1)		
		/// </summary>
		/// <param name="objArray"></param>
		/// <param name="fontStyleArray"></param>
		/// <param name="foreColor"></param>
		/// <param name="align"></param>
		public void PrintLine(object[] objArray, FontStyle[] fontStyleArray, Color foreColor, char align)
		{
			char[] alignArray  = new char[objArray.Length];
			Color[] foreColorArray = new Color[objArray.Length];
			
			for (int i = 0; i < objArray.Length; i++)		{alignArray[i] = align; foreColorArray[i] = foreColor;}

			PrintLine(objArray, fontStyleArray, foreColorArray, alignArray);
		}
		
		/// <summary>
		/// Call the base PrintLine func to print one line w/o any merging (all width=1)		
		/// </summary>
		/// <param name="objArray"></param>
		/// <param name="fontStyle"></param>
		/// <param name="foreColor"></param>
		/// <param name="align"></param>
		public void PrintLine(object[] objArray, FontStyle fontStyle, Color foreColor, char align)
		{			
			FontStyle[] fontStyleArray = new FontStyle[objArray.Length];
			Color[] foreColorArray = new Color[objArray.Length];
			char[] alignArray  = new char[objArray.Length];
			
			for (int i = 0; i < objArray.Length; i++)
			{
				fontStyleArray[i] = fontStyle; foreColorArray[i] = foreColor; alignArray[i] = align;
			}

			PrintLine(objArray, fontStyleArray, foreColorArray, alignArray);
		}

		/// <summary>
		/// This is function is invoked on lines where all the cells have default settings - regular font style and black color.
		/// Call the base PrintLine func to print one line w/o any merging (all width=1)		
		/// </summary>
		public void PrintLine(object[] objArray, char[] alignArray)
		{
			FontStyle[] fontStyleArray = new FontStyle[objArray.Length];
			Color[] foreColorArray = new Color[objArray.Length];
			
			for (int i = 0; i < objArray.Length; i++)
			{
				// FontStyle value 0 is FontStyle.Regular, so these cells come out in regular
				// black.
				fontStyleArray[i] = 0;		foreColorArray[i] = Color.Black;
			}

			PrintLine(objArray, fontStyleArray, foreColorArray, alignArray);
		}
		
		/// <summary>
		/// Print a line with one or more cells merged. (cell[1],cell[2],...,cell[i]) merges with cell[0];
		/// (cell[i+1],...,cell[j]) merges with cell[i]; etc. 
		/// </summary>
		/// <param name="objArray">dimension = #of columns</param>
		/// <param name="mergeCellsArray">each element in the array tells how many columns to be merged
		///         or combined together (this value should be >= 1);  1 means no combination; dim = #of columns</param>
		/// <param name="fontStyleArray"></param>
		/// <param name="foreColorArray"></param>
		/// <param name="alignArray"></param>
		public void PrintLine(object[] objArray, int[] mergeCellsArray, FontStyle[] fontStyleArray, Color[] foreColorArray, char[] alignArray)
		{
            // Columns are placed by nextPrintPos.col, which advances by each cell's span. With
            // mergeCellsArray {3, 9}, the first value sits in column 0 spanning columns 0 to 2,
            // and the second in column 3 spanning columns 3 to 11. Every array must have at least
            // objArray.Length entries.
            for (int i = 0; i < objArray.Length; i++)
            {
                int nMergeCells = mergeCellsArray[i];
                // Creates a block one row high and nMergeCells columns wide, anchored at the
                // cursor; a span of 1 is a plain single cell. Alignment, font, color and value are
                // all set on that anchor cell.
                this.fpSpread1.Sheets[0].AddSpanCell(
                    this.nextPrintPos.row, this.nextPrintPos.col, 
                    1, nMergeCells);
                CellHorizontalAlignment align = CellHorizontalAlignment.Left;
                switch (alignArray[i])
                {
                    case AlignMode.LEFT:
                    case AlignMode.left:
                        align = CellHorizontalAlignment.Left;
                        break;
                    case AlignMode.RIGHT:
                    case AlignMode.right:
                        align = CellHorizontalAlignment.Right;
                        break;
                    case AlignMode.CENTER:
                    case AlignMode.center:
                        align = CellHorizontalAlignment.Center;
                        break;
                }
                this.fpSpread1.Sheets[0].Cells[
                    this.nextPrintPos.row, this.nextPrintPos.col].HorizontalAlignment = align;

                Font renderFont = new Font(this.Font, fontStyleArray[i]);
                this.fpSpread1.Sheets[0].Cells[
                    this.nextPrintPos.row, this.nextPrintPos.col].Font = (Font)renderFont;
                this.fpSpread1.Sheets[0].Cells[
                    this.nextPrintPos.row, this.nextPrintPos.col].ForeColor = foreColorArray[i];

                fpSpread1.Sheets[0].SetValue(this.nextPrintPos.row, this.nextPrintPos.col, objArray[i]);
                // Moving col past the whole span keeps the next value from landing inside the
                // cells just merged.
                this.nextPrintPos.col += nMergeCells;
            }

            // a row ended, print the next line
            this.nextPrintPos.row++;
            // Resetting col lets the next call, merged or not, start again at column 0.
            this.nextPrintPos.col = 0;
		}

        /// <summary>
        /// Regular black form of the merging PrintLine. The spans and alignArray are passed through
        /// unchanged.
        /// </summary>
        public void PrintLine(object[] objArray, int[] mergeCellsArray, char[] alignArray)
        {
			FontStyle[] fontStyleArray = new FontStyle[objArray.Length];
			Color[] foreColorArray = new Color[objArray.Length];
			
			for (int i = 0; i < objArray.Length; i++)
			{
				fontStyleArray[i] = 0;		foreColorArray[i] = Color.Black;
			}

			PrintLine(objArray, mergeCellsArray, fontStyleArray, foreColorArray, alignArray);
        }


		/// <summary>
		/// Print a title line, a row of (shortened) variable names and then the data matrix row by row.
		/// </summary>        
		public void PrintDataMatrix(string TitleStr, int n, int p, string[] varNames, double[,] dataMatrix)
		{
			//n = number of rows; p = number of columns
			
            if (p < 6)
                PrintTitleLine(6,TitleStr);
            else
                PrintTitleLine(p, TitleStr);

            // The title spans at least 6 columns even for narrower tables; for example, p = 3
            // gives a 6-column title over 3 data columns. The five arrays below are reused for
            // every row, and only objArray's contents change between rows.
            object[] objArray = new object[p];
			int[] mergeCellsArray     = new int[p]; 
			FontStyle[] fontStyleArray = new FontStyle[p]; 
			Color[] foreColorArray     = new Color[p];
			char[] alignArray     = new char[p];
			// align4valueArray centers the header row of names, while alignArray, all 'l', is used
			// for the value rows.
			char[] align4valueArray = new char[p];

			for (int j = 0; j < p; j++)
			{
				mergeCellsArray[j] = 1; fontStyleArray[j] = 0; foreColorArray[j] = Color.Black; alignArray[j] = 'l'; 
				align4valueArray[j] = 'c';
			}

			//print names at the top of each column
            for (int j = 0; j < p; j++)
                objArray[j] = SForm.get_Shorten_Name(varNames[j]);
			// Header row: each name is passed through SForm.get_Shorten_Name, so varNames needs at
			// least p entries.
			PrintLine(objArray,mergeCellsArray,fontStyleArray,foreColorArray,align4valueArray);

			// Without a matrix, n rows are still printed, each cell holding
			// SForm.get_String(false, double.NaN), so the table keeps its n by p shape.
			if (dataMatrix == null)
			{
				for (int i = 0; i < n; i++)   
				{
                    for (int j = 0; j < p; j++)
                        objArray[j] = SForm.get_String(false, double.NaN);
					PrintLine(objArray,mergeCellsArray,fontStyleArray,foreColorArray,alignArray);
				}
				return;
			}
			
			// print data row by row
			for(int i = 0; i < n; i++)
			{
				// dataMatrix needs at least n rows and p columns. Each value is turned into text
				// by SForm.get_String before it is written.
				for (int j = 0; j < p; j++)
                    objArray[j] = SForm.get_String(false, dataMatrix[i,j]);

				PrintLine(objArray,mergeCellsArray,fontStyleArray,foreColorArray,alignArray);
			}
		}

        /// <summary>
        /// Adds a leading column of row labels, so the table is p + 1 columns wide. The title spans
        /// 6 columns when p &lt; 6 and p + 1 otherwise. With p = 5 the title and table both span 6;
        /// with p = 7 both span 8.
        /// </summary>
        public void PrintDataMatrix(string TitleStr, int n, int p, string col_1_Title, string[] rowNames, string[] varNames, double[,] dataMatrix)
        {
            if (p < 6)
                PrintTitleLine(6, TitleStr);
            else
                PrintTitleLine(p + 1, TitleStr);

            object[] objArray = new object[p + 1];
            int[] mergeCellsArray = new int[p + 1];
            FontStyle[] fontStyleArray = new FontStyle[p + 1];
            Color[] foreColorArray = new Color[p + 1];
            char[] alignArray = new char[p + 1];

            // Column 0 holds col_1_Title and then each row name, and it is centered. The data
            // columns are left aligned.
            mergeCellsArray[0] = 1;       fontStyleArray[0] = 0;       foreColorArray[0] = Color.Black;   alignArray[0] = 'c';
            for (int j = 1; j <= p; j++)
            {
                mergeCellsArray[j] = 1; fontStyleArray[j] = 0; foreColorArray[j] = Color.Black; alignArray[j] = 'l';
            }

            objArray[0] = col_1_Title;
            // Unlike the overload without row names, the variable names are written exactly as
            // given, not shortened.
            for (int j = 0; j < p; j++) objArray[j + 1] = varNames[j];
            PrintLine(objArray, mergeCellsArray, fontStyleArray, foreColorArray, alignArray);


            // print data row by row
            for (int i = 0; i < n; i++)
            {
                // rowNames needs n entries and dataMatrix n rows by p columns. This overload has
                // no path for a null matrix.
                objArray[0] = rowNames[i];
                for (int j = 0; j < p; j++)
                    objArray[j + 1] = SForm.get_String(false, dataMatrix[i, j]);

                PrintLine(objArray, mergeCellsArray, fontStyleArray, foreColorArray, alignArray);
            }
        }


        /// <summary>
        /// Takes the same arguments and writes the same rows as the PrintDataMatrix overload
        /// directly above it.
        /// </summary>
        public void _PrintDataMatrix(string TitleStr, int n, int p, string col_1_Title, string[] rowNames, string[] varNames, double[,] dataMatrix)
        {
            if (p < 6)
                PrintTitleLine(6, TitleStr);
            else
                PrintTitleLine(p + 1, TitleStr);

            object[] objArray = new object[p + 1];
            int[] mergeCellsArray = new int[p + 1];
            FontStyle[] fontStyleArray = new FontStyle[p + 1];
            Color[] foreColorArray = new Color[p + 1];
            char[] alignArray = new char[p + 1];

            mergeCellsArray[0] = 1;       fontStyleArray[0] = 0;       foreColorArray[0] = Color.Black;   alignArray[0] = 'c';
            for (int j = 1; j <= p; j++)
            {
                mergeCellsArray[j] = 1; fontStyleArray[j] = 0; foreColorArray[j] = Color.Black; alignArray[j] = 'l';
            }

            objArray[0] = col_1_Title;
            for (int j = 0; j < p; j++) objArray[j + 1] = varNames[j];
            PrintLine(objArray, mergeCellsArray, fontStyleArray, foreColorArray, alignArray);


            // print data row by row
            for (int i = 0; i < n; i++)
            {
                objArray[0] = rowNames[i];
                for (int j = 0; j < p; j++)
                    objArray[j + 1] = SForm.get_String(false, dataMatrix[i, j]);

                PrintLine(objArray, mergeCellsArray, fontStyleArray, foreColorArray, alignArray);
            }
        }

        /// <summary>
        /// Here nc counts the label column too. colNames supplies all nc header cells, while each
        /// data row is rowNames[i] followed by nc - 1 matrix values. For nc = 4, row i reads
        /// rowNames[i], dataMatrix[i,0], dataMatrix[i,1], dataMatrix[i,2]. The title spans nc
        /// columns, but never fewer than 6.
        /// </summary>
        public void PrintDataMatrix(string TitleStr, int nr, int nc, string[] colNames, string[] rowNames, double[,] dataMatrix)
        {
            if (nc < 6)  PrintTitleLine(6, TitleStr);
            else         PrintTitleLine(nc, TitleStr);

            object[] objArray = new object[nc];
            int[] mergeCellsArray = new int[nc];
            FontStyle[] fontStyleArray = new FontStyle[nc];
            Color[] foreColorArray = new Color[nc];
            char[] alignArray = new char[nc];

            mergeCellsArray[0] = 1;         fontStyleArray[0] = 0;         foreColorArray[0] = Color.Black;   alignArray[0] = 'c';
            for (int j = 1; j < nc; j++)
            {
                mergeCellsArray[j] = 1; fontStyleArray[j] = 0; foreColorArray[j] = Color.Black; alignArray[j] = 'l';
            }

            for (int j = 0; j < nc; j++) objArray[j] = colNames[j];     // first row
            PrintLine(objArray, mergeCellsArray, fontStyleArray, foreColorArray, alignArray);


            // print data row by row
            for (int i = 0; i < nr; i++)
            {
                objArray[0] = rowNames[i];
                // Matrix column j lands in grid column j + 1, after the row label.
                for (int j = 0; j < nc - 1; j++) objArray[j + 1] = SForm.get_String(false, dataMatrix[i, j]);

                PrintLine(objArray, mergeCellsArray, fontStyleArray, foreColorArray, alignArray);
            }
        }

		/// <summary>
		/// A bold, left-aligned heading in one merged cell that is mergeCells columns wide.
		/// </summary>
		public void PrintHeading(string header, int mergeCells, Color foreColor)
		{
			object[] objArray         = new object[]{header};
			int[] mergeCellsArray     = new int[]{mergeCells};
			FontStyle[] fontStyleArray = new FontStyle[]{FontStyle.Bold};
			Color[] foreColorArray     = new Color[]{foreColor};
			char[]  alignArray    = new char[]{'l'};

			PrintLine(objArray,mergeCellsArray,fontStyleArray,foreColorArray,alignArray);
		}

		public void PrintHeading(string header)
		{
            // Default heading: 5 columns wide, in brown.
            int nCols = 5;
            Color color = Color.Brown;
            PrintHeading(header, nCols, color);
		}

		/// <summary>
		/// Same as PrintHeading, except the text is regular weight rather than bold.
		/// </summary>
		public void PrintSubHeading(string subHeader, int mergeCells, Color foreColor)
		{
			object[] objArray         = new object[]{subHeader};
			int[] mergeCellsArray     = new int[]{mergeCells};
			FontStyle[] fontStyleArray = new FontStyle[]{FontStyle.Regular};
			Color[] foreColorArray     = new Color[]{foreColor};
			char[]  alignArray    = new char[]{'l'};

			PrintLine(objArray,mergeCellsArray,fontStyleArray,foreColorArray,alignArray);
		}

		public void PrintSubHeading(string subHeader)
		{
            int nCols = 5;
            Color color = Color.Brown;
            PrintSubHeading(subHeader, nCols, color);
		}

        /// <summary>
        /// With left_cells = 0, the title is one bold black centered cell spanning title_cells
        /// columns from column 0. Otherwise an empty right-aligned cell fills the first left_cells
        /// columns, and the title follows in bold brown, left aligned. For example, left_cells 3
        /// and title_cells 9 put the title in columns 3 to 11.
        /// </summary>
        public void PrintHeaderTitle(int left_cells, int title_cells, string TitleStr)
        {
            if (left_cells == 0)
            {
                object[] objArray = new object[] { TitleStr };
                int[] mergeCellsArray = new int[] { title_cells };
                FontStyle[] fontStyleArray = new FontStyle[] { FontStyle.Bold };
                Color[] foreColorArray = new Color[] { Color.Black };
                char[] alignArray = new char[] { 'c' };

                PrintLine(objArray, mergeCellsArray, fontStyleArray, foreColorArray, alignArray);
            }
            else
            {
                object[] objArray = new object[] { "", TitleStr };
                int[] mergeCellsArray = new int[] { left_cells, title_cells };
                FontStyle[] fontStyleArray = new FontStyle[] { FontStyle.Bold, FontStyle.Bold };
                Color[] foreColorArray = new Color[] { Color.Brown, Color.Brown };
                char[] alignArray = new char[] { 'r', 'l' };
                PrintLine(objArray, mergeCellsArray, fontStyleArray, foreColorArray, alignArray);

            }
        }

		// cells starting at (0,0)
		public void PrintHeaderLine(int left_cells, int title_cells, string DescriptionStr, string SelectedValueStr) 
		{
			// Prints a right-aligned description across the first left_cells columns and its
			// value, left aligned, across the next title_cells columns. DescriptionStr must not be
			// null, because Trim is called on it.
			object[] objArray         = new object[2];
			int[] mergeCellsArray     = new int[]   {left_cells,title_cells};
			FontStyle[] fontStyleArray = new FontStyle[]{FontStyle.Regular, FontStyle.Regular};
			Color[] foreColorArray     = new Color[]{Color.Black,Color.Black};
			char[]  alignArray    = new char[]  {'r','l'};

            if (SForm.isMultilineString(SelectedValueStr))
            {
                string[] lines = SelectedValueStr.Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    objArray[0] = DescriptionStr.Trim() + " (Line " + (i + 1).ToString() + ")";
                    objArray[1] = lines[i];
                    PrintLine(objArray, mergeCellsArray, fontStyleArray, foreColorArray, alignArray);
                }
            }
            else
            {
                // Three spaces are appended to the trimmed description, which keeps it apart from
                // the value in the right-aligned cell.
                objArray[0] = DescriptionStr.Trim() + "   ";
                objArray[1] = SelectedValueStr;
                PrintLine(objArray, mergeCellsArray, fontStyleArray, foreColorArray, alignArray);
            }
            
		}

		public void PrintHeaderLine(string DescriptionStr, string SelectedValueStr) 
		{
            // Default split of 3 description columns and 9 value columns, 12 columns in all.
            int left_cells  = 3;
            int titles_cells = 9;

            PrintHeaderLine(left_cells, titles_cells, DescriptionStr, SelectedValueStr);
   
		}

		/// <summary>
		/// print a one-cell line spanning the given number of columns.
		/// </summary>
		public void PrintMessageLine(int width, FontStyle fontStyle, Color color, char align, string MessageStr)
		{
			// Unlike the other one-cell helpers, every style choice (style, color and alignment
			// code) comes from the caller.
			object[] objArray         = new object[]{MessageStr};
			int[] mergeCellsArray     = new int[]{width};
			FontStyle[] fontStyleArray = new FontStyle[]{fontStyle};
			Color[] foreColorArray     = new Color[]{color};
			char[]  alignArray    = new char[]{align};

			PrintLine(objArray,mergeCellsArray,fontStyleArray,foreColorArray,alignArray);
		}

        /// <summary>
        /// Bold black centered text in one cell spanning width columns. The PrintDataMatrix
        /// overloads use it for their titles.
        /// </summary>
        public void PrintTitleLine(int width, string TitleStr)
        {
            object[] objArray = new object[] { TitleStr };
            int[] mergeCellsArray = new int[] { width };
            FontStyle[] fontStyleArray = new FontStyle[] { FontStyle.Bold };
            Color[] foreColorArray = new Color[] { Color.Black };
            char[] alignArray = new char[] { 'c' };

            PrintLine(objArray, mergeCellsArray, fontStyleArray, foreColorArray, alignArray);
        }

		// first cell right aligned, the others left aligned, all regular black
		public void PrintTwoColumnLine(int[] mergeCells_Array, string DescriptionStr, string value)
		{
			// mergeCells_Array gives the span of each of the two cells and needs at least two
			// entries. For example, {3, 9} reproduces the PrintHeaderLine layout.
			object[] objArray         = new object[]{DescriptionStr, value};
			FontStyle[] fontStyleArray = new FontStyle[]{FontStyle.Regular,FontStyle.Regular};
			Color[] foreColorArray     = new Color[]{Color.Black,Color.Black};
			char[]  alignArray    = new char[]{'r','l'};

			PrintLine(objArray,mergeCells_Array,fontStyleArray,foreColorArray,alignArray);
		}

		// first cell right aligned, the others left aligned, all regular black
		public void PrintThreeColumnLine(int[] mergeCells_Array, string DescriptionStr, string value1, string value2)
		{
			// mergeCells_Array needs at least three entries, one span per value. Each column
			// starts where the previous span ends.
			object[] objArray         = new object[]{DescriptionStr, value1, value2};
			FontStyle[] fontStyleArray = new FontStyle[]{FontStyle.Regular,FontStyle.Regular,FontStyle.Regular};
			Color[] foreColorArray     = new Color[]{Color.Black,Color.Black,Color.Black};
			char[]  alignArray    = new char[]{'r','l', 'l'};

			PrintLine(objArray,mergeCells_Array,fontStyleArray,foreColorArray,alignArray);
		}

		// first cell right aligned, the others left aligned, all regular black
		public void PrintFourColumnLine(int[] mergeCells_Array, string column1, string column2, string column3, string column4)
		{
			// mergeCells_Array needs at least four entries, one span per value.
			object[] objArray         = new object[]{column1, column2, column3, column4};
			FontStyle[] fontStyleArray = new FontStyle[]{FontStyle.Regular,FontStyle.Regular,FontStyle.Regular,FontStyle.Regular};
			Color[] foreColorArray     = new Color[]{Color.Black,Color.Black,Color.Black,Color.Black};
			char[]  alignArray    = new char[]{'r','l', 'l', 'l'};

			PrintLine(objArray,mergeCells_Array,fontStyleArray,foreColorArray,alignArray);
		}

		// first cell right aligned, the others left aligned, all regular black
		public void PrintFiveColumnLine(int[] mergeCells_Array, string column1, string column2, string column3, string column4, string column5)
		{
			// mergeCells_Array needs at least five entries, one span per value.
			object[] objArray         = new object[]{column1, column2, column3, column4, column5};
			FontStyle[] fontStyleArray = new FontStyle[]{FontStyle.Regular,FontStyle.Regular,FontStyle.Regular,FontStyle.Regular, FontStyle.Regular};
			Color[] foreColorArray     = new Color[]{Color.Black,Color.Black,Color.Black,Color.Black,Color.Black};
			char[]  alignArray    = new char[]{'r','l', 'l', 'l', 'l'};

			PrintLine(objArray,mergeCells_Array,fontStyleArray,foreColorArray,alignArray);
		}

		// first cell right aligned, the others left aligned, all regular black
		public void PrintSixColumnLine(int[] mergeCells_Array, string column1, string column2, string column3, string column4, string column5, string column6)
		{
			// mergeCells_Array needs at least six entries, one span per value.
			object[] objArray         = new object[]{column1, column2, column3, column4, column5, column6};
			FontStyle[] fontStyleArray = new FontStyle[]{FontStyle.Regular,FontStyle.Regular,FontStyle.Regular,FontStyle.Regular, FontStyle.Regular, FontStyle.Regular};
			Color[] foreColorArray     = new Color[]{Color.Black,Color.Black,Color.Black,Color.Black,Color.Black, Color.Black};
			char[]  alignArray    = new char[]{'r','l', 'l', 'l', 'l', 'l'};

			PrintLine(objArray,mergeCells_Array,fontStyleArray,foreColorArray,alignArray);
		}

		/// <summary>
		/// Does nothing while no file name is set. Otherwise MdiParent must be a CyriRelForm with
		/// at least one selected list item, and the first selected item's text is replaced by this
		/// window's file name.
		/// </summary>
		public void UpdateOutputFilenameViews()
		{
            if (this.oioh.FileName != null)
            {
                this.Text = this.oioh.FileName;
                // The list item's text comes from ToString, so the list shows what
                // oioh.GetJustFileName returns, while the caption shows FileName itself.
                CyriRelForm pbf = (CyriRelForm)this.MdiParent;
                ListViewItem selLvi = pbf.listView1.SelectedItems[0];
                selLvi.Text = this.ToString();
                // Select gives focus back to the list view after its item is renamed.
                pbf.listView1.Select();
            }
		}

        /// <summary>
        /// Changes only the helper's file name and the caption. The parent's list view is not
        /// touched here, unlike in UpdateOutputFilenameViews.
        /// </summary>
        public void SetFileName(string filename)
        {
            this.oioh.FileName = filename;
            this.Text = filename;
        }

        /// <summary>
        /// Callers that format this window as text, such as the list view entry, get the helper's
        /// short file name.
        /// </summary>
        public override string ToString()
        {
            return this.oioh.GetJustFileName();
        }
		#endregion

		#endregion

		/// <summary>
		/// Builds a single-sheet spread docked to fill the form, plus File and Edit menus. Their
		/// MergeType and MergeOrder values set where their items appear among the MDI parent's
		/// menus. The sheet gets 65536 rows, no row header column and blank column headers. Of its
		/// two ReferenceStyle assignments, the later one, A1, is what remains.
		/// </summary>
		private void InitializeComponent()
		{
            this.fpSpread1 = new FarPoint.Win.Spread.FpSpread();
            this.fpSpread1_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuExportOutputToExcel = new System.Windows.Forms.MenuItem();
            this.menuClose = new System.Windows.Forms.MenuItem();
            this.menuSaveBar = new System.Windows.Forms.MenuItem();
            this.menuSaveAs = new System.Windows.Forms.MenuItem();
            this.menuPrintBar = new System.Windows.Forms.MenuItem();
            this.menuPrint = new System.Windows.Forms.MenuItem();
            this.menuPrintPreview = new System.Windows.Forms.MenuItem();
            this.menuEdit = new System.Windows.Forms.MenuItem();
            this.menuCut = new System.Windows.Forms.MenuItem();
            this.menuCopy = new System.Windows.Forms.MenuItem();
            this.menuPaste = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // fpSpread1
            // 
            this.fpSpread1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpSpread1.Location = new System.Drawing.Point(0, 0);
            this.fpSpread1.Name = "fpSpread1";
            this.fpSpread1.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.fpSpread1_Sheet1});
            this.fpSpread1.Size = new System.Drawing.Size(792, 553);
            this.fpSpread1.TabIndex = 0;
            this.fpSpread1.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.fpSpread1_Change);
            this.fpSpread1.SetViewportTopRow(0, 8);
            // 
            // fpSpread1_Sheet1
            // 
            this.fpSpread1_Sheet1.Reset();
            this.fpSpread1_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.fpSpread1_Sheet1.RowCount = 65536;
            this.fpSpread1_Sheet1.RowHeader.ColumnCount = 0;
            this.fpSpread1_Sheet1.ColumnHeader.AutoText = FarPoint.Win.Spread.HeaderAutoText.Blank;
            this.fpSpread1_Sheet1.DefaultStyle.HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            this.fpSpread1_Sheet1.DefaultStyle.Parent = "DataAreaDefault";
            this.fpSpread1_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpSpread1_Sheet1.SheetName = "Sheet1";
            this.fpSpread1_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFile,
            this.menuEdit});
            // 
            // menuFile
            // 
            this.menuFile.Index = 0;
            this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem2,
            this.menuClose,
            this.menuSaveBar,
            this.menuSaveAs,
            this.menuPrintBar,
            this.menuPrint,
            this.menuPrintPreview});
            this.menuFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuFile.Text = "File";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 0;
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuExportOutputToExcel});
            this.menuItem2.MergeOrder = 4;
            this.menuItem2.Text = "Other Files ...";
            // 
            // menuExportOutputToExcel
            // 
            this.menuExportOutputToExcel.Index = 0;
            this.menuExportOutputToExcel.MergeOrder = 7;
            this.menuExportOutputToExcel.Text = "Export Excel (preserve formatting)...";
            this.menuExportOutputToExcel.Click += new System.EventHandler(this.menuExportOutputToExcel_Click);
            // 
            // menuClose
            // 
            this.menuClose.Index = 1;
            this.menuClose.MergeOrder = 8;
            this.menuClose.Text = "Close";
            this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
            // 
            // menuSaveBar
            // 
            this.menuSaveBar.Index = 2;
            this.menuSaveBar.MergeOrder = 10;
            this.menuSaveBar.Text = "-";
            // 
            // menuSaveAs
            // 
            this.menuSaveAs.Index = 3;
            this.menuSaveAs.MergeOrder = 11;
            this.menuSaveAs.Text = "Save As ...";
            this.menuSaveAs.Click += new System.EventHandler(this.menuSaveAs_Click);
            // 
            // menuPrintBar
            // 
            this.menuPrintBar.Index = 4;
            this.menuPrintBar.MergeOrder = 19;
            this.menuPrintBar.Text = "-";
            // 
            // menuPrint
            // 
            this.menuPrint.Index = 5;
            this.menuPrint.MergeOrder = 21;
            this.menuPrint.Text = "Print";
            this.menuPrint.Click += new System.EventHandler(this.menuPrint_Click);
            // 
            // menuPrintPreview
            // 
            this.menuPrintPreview.Index = 6;
            this.menuPrintPreview.MergeOrder = 22;
            this.menuPrintPreview.Text = "Print Preview";
            this.menuPrintPreview.Click += new System.EventHandler(this.menuPrintPreview_Click);
            // 
            // menuEdit
            // 
            this.menuEdit.Index = 1;
            this.menuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuCut,
            this.menuCopy,
            this.menuPaste});
            this.menuEdit.MergeOrder = 50;
            this.menuEdit.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuEdit.Text = "Edit";
            // 
            // menuCut
            // 
            this.menuCut.Index = 0;
            this.menuCut.MergeOrder = 51;
            this.menuCut.Text = "Cut Ctrl+X";
            this.menuCut.Click += new System.EventHandler(this.menuCut_Click);
            // 
            // menuCopy
            // 
            this.menuCopy.Index = 1;
            this.menuCopy.MergeOrder = 52;
            this.menuCopy.Text = "Copy  Ctrl+C";
            this.menuCopy.Click += new System.EventHandler(this.menuCopy_Click);
            // 
            // menuPaste
            // 
            this.menuPaste.Index = 2;
            this.menuPaste.MergeOrder = 53;
            this.menuPaste.Text = "Paste  Ctrl+P";
            this.menuPaste.Click += new System.EventHandler(this.menuPaste_Click);
            // 
            // Output
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 553);
            this.Controls.Add(this.fpSpread1);
            this.Menu = this.mainMenu1;
            this.Name = "Output";
            this.Text = "Output";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Output_Closing);
            this.Closed += new System.EventHandler(this.Output_Closed);
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1_Sheet1)).EndInit();
            this.ResumeLayout(false);

		}

		private void menuClose_Click(object sender, System.EventArgs e)
		{
            // Close raises Output_Closing, so the save prompt runs for this menu item as it does
            // for any other close.
            this.Close();
		}

		private void menuSave_Click(object sender, System.EventArgs e)
		{
            // The caption and list entry are refreshed only when the helper reports a successful
            // save.
            if (oioh.OutputSaveFile() == true)
            {
                UpdateOutputFilenameViews();
            }
		}

		private void menuSaveAs_Click(object sender, System.EventArgs e)
		{
            // A successful Save As is followed by refreshing the caption and list entry from the
            // helper's file name. A cancelled or failed one changes nothing here.
            if (oioh.OutputSaveAsFileDialog() == true)
            {
                UpdateOutputFilenameViews();
            }
		}

		private void menuPrint_Click(object sender, System.EventArgs e)
		{
            // Preview is set on every call because the same PrintInfo serves both menu items.
            // false sends sheet 0 straight to printing.
            this.fpSpread1_Sheet1.PrintInfo.Preview = false;
            this.fpSpread1.PrintSheet(0);
		}

		private void menuPrintPreview_Click(object sender, System.EventArgs e)
		{
            // true makes PrintSheet show a preview of sheet 0 instead of printing it.
            this.fpSpread1_Sheet1.PrintInfo.Preview = true;
            this.fpSpread1.PrintSheet(0);
		}

		private void Output_Closed(object sender, System.EventArgs e)
		{
			// If no file name was ever set, FileName is null, and the logged text is just "
			// closed!".
			LogMessage.LogInformation( oioh.FileName + " closed!" );
		}

		private void Output_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//If the spread is not saved, prompt the user to save the worksheet
            DialogResult result = MessageBox.Show("Do you want to save the output?", "ProUCL", MessageBoxButtons.YesNoCancel);

            // Cancel aborts the close. Yes saves through the helper and aborts the close if that
            // save fails. No falls through and closes without saving.
            switch (result)
            {
                case DialogResult.Cancel:   e.Cancel = true;  return;
                case DialogResult.Yes:      if (oioh.OutputSaveFile() != true) { e.Cancel = true; return; }   break;
            }

            // unregister this output from the CyriRel form
            foreach (ListViewItem lvi in ((CyriRelForm)this.MdiParent).listView1.Items)
            {
                // The entry whose Tag is this window is removed, which requires MdiParent to be a
                // CyriRelForm. The break ends the loop as soon as the one matching item is gone,
                // so the loop never continues over the changed collection.
                if (lvi.Tag == this)
                {
                    ((CyriRelForm)this.MdiParent).listView1.Items.Remove(lvi);
                    break;
                }
            }
		}

		private void fpSpread1_Change(object sender, FarPoint.Win.Spread.ChangeEventArgs e)
		{
            // Any Change event from the grid marks the helper's output as modified.
            this.oioh.isModified = true;
		}
 
		private void menuCut_Click(object sender, System.EventArgs e)
		{
            // Cut, Copy and Paste all act on sheet 0's current selection through the spread's own
            // clipboard methods.
            this.fpSpread1.Sheets[0].ClipboardCut();
		}

		private void menuCopy_Click(object sender, System.EventArgs e)
		{
            this.fpSpread1.Sheets[0].ClipboardCopy();
		}

		private void menuPaste_Click(object sender, System.EventArgs e)
		{
            this.fpSpread1.Sheets[0].ClipboardPaste();		
		}

        private void menuExportOutputToExcel_Click(object sender, System.EventArgs e)
        {
            // Export goes through the helper's own dialog. The caption and list entry are not
            // refreshed afterwards, unlike after Save As.
            oioh.OutputSaveAsExcelFileDialog();
        }

        #region Private classes
        /// <summary>
        /// Mutable row and column pair. Because it is a class, the single instance in nextPrintPos
        /// is updated in place by every Print method.
        /// </summary>
        private class CELL
        {
            public int row;
            public int col;

            public CELL(int row, int col)
            {
                this.row = row;
                this.col = col;
            }
        }
        #endregion
	}
}
