/*
 * Moves the grid of an FpSpread control in and out of native worksheet files, Excel workbooks and
 * CSV text; the control must be assigned through FpSpread1 before any call. Dialog methods only
 * pick a path and then do the same work as their path-taking counterparts. Native loads and saves
 * keep the chosen path in FileName, which WorksheetSaveFile and GetJustFileName reuse, while Excel
 * and CSV transfers leave it unchanged. Excel import and export map the workbook's first row to
 * column header row 1 of the control's first sheet and the remaining rows to its data. The dialog,
 * load and save methods log failures and return false rather than throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace BlockA
{
	/// <summary>
	/// Summary description for WorkSheetIOHelper.
	/// </summary>
	public class WorksheetIOHelper
	{
		SheetView fpSpread1_Sheet1 = null;
		FpSpread fpSpread1 = null;
		/// <summary>
		/// Cleared by a successful direct save in WorksheetSaveFile; the dialog saves and the
		/// imports do not touch it.
		/// </summary>
		public  bool isModified = false;
		private const int ColumnHeaderRowCount=2;

		string fileName;
		public string FileName
		{
			get{return fileName;}
			set{fileName = value;}
		}

		public FpSpread FpSpread1
		{
			get{return fpSpread1;}
			set{fpSpread1 = value;}
		}

		public SheetView FpSpread1_Sheet1
		{
			set{fpSpread1_Sheet1 = value;}
		}

		public WorksheetIOHelper()
		{
		}

		public bool WorkSheetLoadFileDialog()
		{
			OpenFileDialog WKSLoadDialog = new OpenFileDialog();
			WKSLoadDialog.Filter = "worksheet files (*.wst)|*.wst";
			WKSLoadDialog.FilterIndex = 0;
			WKSLoadDialog.CheckPathExists = true;
			WKSLoadDialog.CheckFileExists = true;
			WKSLoadDialog.DereferenceLinks = true;
			// The dialog suggests "worksheet.wst", and CheckFileExists keeps it from returning OK
			// for a path that does not exist.
			WKSLoadDialog.FileName = "worksheet.wst";
			WKSLoadDialog.Multiselect = false;
			WKSLoadDialog.Title = "Open";
			WKSLoadDialog.RestoreDirectory = false;
			if (WKSLoadDialog.ShowDialog() == DialogResult.OK)
			{
				// FileName takes the picked path before the open is tried, so it keeps that path
				// even when the load fails.
				FileName = WKSLoadDialog.FileName;
				try
				{
					Stream isLoad = new FileStream (FileName,FileMode.Open,FileAccess.ReadWrite);
					// Open returning false, or a thrown exception, makes this method return false.
					bool loaded = fpSpread1.Open (isLoad);
					if (loaded)
					{
						LogMessage.LogInformation(FileName + " loaded!");
					}
					isLoad.Close();
					return loaded;
				}
				catch
				{
					if (!(this.FileName == null))
					{
						LogMessage.LogInformation("Unable to open " + FileName + ". Check the validity of this file");
					}
					else
					{
						LogMessage.LogInformation("Unable to open file. Check the validity of this file");				
					}
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		public bool WorkSheetLoadFile(string fileName)
		{
			// Same work as the dialog version, but with the path supplied; FileName is replaced up
			// front, so a failed load still leaves it pointing at the attempted file.
			FileName = fileName;
			try
			{
				Stream isLoad = new FileStream (FileName,FileMode.Open,FileAccess.ReadWrite);
				bool loaded = fpSpread1.Open (isLoad);
				if (loaded)
				{
					LogMessage.LogInformation(FileName + " loaded!");
				}
				isLoad.Close();
				return loaded;
			}
			catch
			{
				if (!(this.FileName == null))
				{
					LogMessage.LogInformation("Unable to open " + FileName + ". Check the validity of this file");
				}
				else
				{
					LogMessage.LogInformation("Unable to open file. Check the validity of this file");				
				}
				return false;
			}
		}

		public bool WorkSheetLoadExcelFileDialog()
		{
			OpenFileDialog WKSLoadDialog = new OpenFileDialog();
			WKSLoadDialog.Filter = "excel files (*.xls)|*.xls";
			WKSLoadDialog.FilterIndex = 0;
			WKSLoadDialog.CheckPathExists = true;
			WKSLoadDialog.CheckFileExists = true;
			WKSLoadDialog.DereferenceLinks = true;
			WKSLoadDialog.Multiselect = false;
			WKSLoadDialog.Title = "Import Excel from file";
			WKSLoadDialog.RestoreDirectory = false;
			if (WKSLoadDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// ImportFromExcelFile handles a failed open itself and returns false, so this
					// catch only sees errors thrown after the workbook was opened, such as while
					// copying its cells.
					bool isLoad = ImportFromExcelFile(WKSLoadDialog.FileName);
					string status = (isLoad)?" loaded successfully.":" loading unsucessful.";
					LogMessage.LogInformation(WKSLoadDialog.FileName + status);
					return isLoad;
				}
				catch
				{
					if (!(WKSLoadDialog.FileName == null))
					{
						LogMessage.LogInformation("Unable to open " + WKSLoadDialog.FileName + ". Check the validity of this file");
					}
					else
					{
						LogMessage.LogInformation("Unable to open file. Check the validity of this file");				
					}
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		public bool LoadExcelFile(string fileName)
		{
			try
			{
				// Path-taking twin of WorkSheetLoadExcelFileDialog; FileName is not changed, so
				// the worksheet keeps its native path.
				bool isLoaded = ImportFromExcelFile(fileName);
				string status = (isLoaded)?" loaded successfully.":" loading unsucessful.";
				LogMessage.LogInformation(fileName + status);
				return isLoaded;
			}
			catch
			{
				if (!(fileName == null))
				{
					LogMessage.LogInformation("Unable to open " + fileName + ". Check the validity of this file");
				}
				else
				{
					LogMessage.LogInformation("Unable to open file. Check the validity of this file");				
				}
				return false;
			}
		}

		public bool WorkSheetLoadCSVFileDialog()
		{
			OpenFileDialog WKSLoadDialog = new OpenFileDialog();
			WKSLoadDialog.Filter = "CSV files (*.csv)|*.csv";
			WKSLoadDialog.FilterIndex = 0;
			WKSLoadDialog.CheckPathExists = true;
			WKSLoadDialog.CheckFileExists = true;
			WKSLoadDialog.DereferenceLinks = true;
			WKSLoadDialog.Multiselect = false;
			WKSLoadDialog.Title = "Import CSV from file";
			WKSLoadDialog.RestoreDirectory = false;
			if (WKSLoadDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// Reads into the first sheet, splitting rows on "\n" and cells on ","; a CSV
					// import does not change FileName.
					fpSpread1.Sheets[0].LoadTextFile(WKSLoadDialog.FileName, true,
						FarPoint.Win.Spread.Model.IncludeHeaders.ColumnHeadersCustomOnly, "\n", ",", "");
					LogMessage.LogInformation(WKSLoadDialog.FileName + " loaded!");
					return true;
				}
				catch
				{
					if (!(WKSLoadDialog.FileName == null))
					{
						LogMessage.LogInformation("Unable to open " + WKSLoadDialog.FileName + ". Check the validity of this file");
					}
					else
					{
						LogMessage.LogInformation("Unable to open file. Check the validity of this file");				
					}
					return false;
				}
			}
			else
			{
				return false;
			}
		}
	
		/// <summary>
		/// Any name that is null or starts with "worksheet" (in any case) goes through the dialog, so
		/// default-named sheets are never written silently.
		/// </summary>
		public bool WorksheetSaveFile()
		{
			if ((FileName == null)||
				(FileName.StartsWith("worksheet", StringComparison.OrdinalIgnoreCase)))
			{
				return WorkSheetSaveAsFileDialog();
			}
			else
			{
				try
				{
					fpSpread1.Save (FileName,false);
					isModified = false;
					LogMessage.LogInformation(FileName + " successfully saved!");
					return true;
				}
				catch
				{
					LogMessage.LogInformation(FileName + " was not saved!");
					return false;
				}
			}
		}

		public bool WorkSheetSaveAsFileDialog()
		{
			SaveFileDialog WKSSaveAsDialog = new SaveFileDialog();
			WKSSaveAsDialog.AddExtension = true;
			WKSSaveAsDialog.OverwritePrompt = true;
			WKSSaveAsDialog.ShowHelp = false;
			WKSSaveAsDialog.InitialDirectory = "c:\\";
			WKSSaveAsDialog.Filter = "worksheet files (*.wst)|*.wst";
			WKSSaveAsDialog.ValidateNames= true;
			WKSSaveAsDialog.FilterIndex = 0;
			if (WKSSaveAsDialog.ShowDialog() ==DialogResult.OK)
			{
				try
				{			
					// OpenFile creates the stream before FileName is updated, so a failure in
					// OpenFile leaves FileName on the previous path, while a failure during Save
					// leaves it on the new one.
					Stream osSave = WKSSaveAsDialog.OpenFile();
					FileName =  WKSSaveAsDialog.FileName;
					fpSpread1.Save (osSave,false);
					osSave.Close(); 
					LogMessage.LogInformation(FileName + " successfully saved!");
					return true;
				}
				catch
				{
					LogMessage.LogInformation("Unable to save " + FileName);
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		public bool WorkSheelSaveAsExcelFileDialog()
		{
			SaveFileDialog WKSSaveAsDialog = new SaveFileDialog();
			WKSSaveAsDialog.AddExtension = true;
			WKSSaveAsDialog.OverwritePrompt = true;
			WKSSaveAsDialog.ShowHelp = false;
			WKSSaveAsDialog.InitialDirectory = "c:\\";
			WKSSaveAsDialog.Filter = "excel files (*.xls)|*.xls";
			WKSSaveAsDialog.ValidateNames= true;
			WKSSaveAsDialog.FilterIndex = 0;
            WKSSaveAsDialog.Title = "Export Excel from file";
            if (WKSSaveAsDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{			
					// ExportToExcelFile writes a separate workbook, so FileName keeps the native
					// path; any exception it throws is caught and logged here.
					bool isSaved = ExportToExcelFile(WKSSaveAsDialog.FileName); 
					string status = (isSaved)?" saved successfully.":" saving unsucessful.";
					LogMessage.LogInformation(WKSSaveAsDialog.FileName + status);
					return isSaved;
				}
				catch
				{
					LogMessage.LogInformation("Unable to save " + FileName);
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		public bool WorkSheelSaveAsCSVFileDialog()
		{
			SaveFileDialog WKSSaveAsDialog = new SaveFileDialog();
			WKSSaveAsDialog.AddExtension = true;
			WKSSaveAsDialog.OverwritePrompt = true;
			WKSSaveAsDialog.ShowHelp = false;
			WKSSaveAsDialog.InitialDirectory = "c:\\";
			WKSSaveAsDialog.Filter = "CSV files (*.csv)|*.csv";
			WKSSaveAsDialog.ValidateNames= true;
			WKSSaveAsDialog.FilterIndex = 0;
			WKSSaveAsDialog.Title = "Export CSV from file";
			if (WKSSaveAsDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{			
					// Uses the same sheet, delimiters and header option that
					// WorkSheetLoadCSVFileDialog passes when reading.
					fpSpread1.Sheets[0].SaveTextFile(WKSSaveAsDialog.FileName, true,
					      FarPoint.Win.Spread.Model.IncludeHeaders.ColumnHeadersCustomOnly, "\n", ",", "");										
					LogMessage.LogInformation(WKSSaveAsDialog.FileName + " successfully exported!");
					return true;
				}
				catch
				{
					LogMessage.LogInformation("Unable to save " + FileName);
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		public string GetJustFileName()
		{
            if (FileName == null)
            {
                return "";
            }
            else
            {
                return GetLastWordAfterDelimiter(FileName, '\\');
            }
		}

		private string GetLastWordAfterDelimiter(string word, char delimiter)
		{
			// LastIndexOf gives -1 when no backslash is present, so the whole name is returned;
			// "c:\sheets\site.wst" yields "site.wst".
			int startIndex = word.LastIndexOf(delimiter) ;
			string justFileName = word.Substring(startIndex + 1, word.Length - (startIndex + 1));
			return  justFileName;
		}

		/// <summary>
		/// Opens the workbook into a temporary FpSpread and copies its first sheet into the
		/// control's first sheet: workbook row 0 becomes column header row 1, and rows from 1
		/// onward become data starting at row 0. An exception from OpenExcel is logged and turns
		/// into false, but errors during the copy reach the caller. Cells of the control outside
		/// the copied block keep their previous values.
		/// </summary>
		public bool ImportFromExcelFile(string fileName)
		{
			FpSpread excelSheet = new FpSpread();
			bool openSuccessful = false;
			try
			{
				openSuccessful = excelSheet.OpenExcel(fileName);
			}
			catch {
				LogMessage.LogError("Unable to properly open " + FileName);
			}
			if (openSuccessful)
			{
				int lastRow = excelSheet.Sheets[0].GetLastNonEmptyRow(FarPoint.Win.Spread.NonEmptyItemFlag.Data);
				int lastColumn = excelSheet.Sheets[0].GetLastNonEmptyColumn(FarPoint.Win.Spread.NonEmptyItemFlag.Data);
				// GetArray takes a start row, start column, row count and column count; with data
				// in rows 0 to 10 and columns 0 to 3, lastRow 10 and lastColumn 3 give rows 1 to
				// 10 by columns 0 to 3, a 10 by 4 block.
				object [,] myData = excelSheet.Sheets[0].GetArray(1,0,lastRow,lastColumn+1);
				//skips row 0 which is where the variable names areso that if Windows data is selected, default output takes care of that
				//row 0 being the variable names
				fpSpread1.Sheets[0].SetArray(0,0, myData);
				// One row of names, one per used column, which the loop below copies into the
				// second column header row.
				object [,] varNames = excelSheet.Sheets[0].GetArray(0,0,1,lastColumn+1);
				for (int jj = 0; jj < lastColumn+1; jj++)
				{
					fpSpread1.Sheets[0].ColumnHeader.Cells[1, jj].Value = varNames[0, jj];
				}
			}
			return openSuccessful;
		}

		/// <summary>
		/// Same copy as the single-argument overload, but from the workbook sheet at index sheet,
		/// always into the control's first sheet. A failed open shows a message box instead of
		/// logging; the second try turns any later error, such as a sheet index past the workbook's
		/// sheets, into false. SheetName starts as "" and gets the source sheet's name only after a
		/// full copy.
		/// </summary>
		public bool ImportFromExcelFile(int sheet,string fileName, out string SheetName)
		{
			FpSpread excelSheet = new FpSpread();
			SheetName = "";
			bool openSuccessful = false;
			try
			{
				openSuccessful = excelSheet.OpenExcel(fileName);
			}
			catch {
				string title = "Error Opening File";
				string prompt = "Cannot Open file " + fileName + "\r\nThe file is in use by another Program\r\nYou must close the file in the other program before loading to Scout";
				MessageBox.Show(prompt,title);
				openSuccessful = false;
			}
			try
			{
				if (openSuccessful)
				{
					int lastRow = excelSheet.Sheets[sheet].GetLastNonEmptyRow(FarPoint.Win.Spread.NonEmptyItemFlag.Data);
					int lastColumn = excelSheet.Sheets[sheet].GetLastNonEmptyColumn(FarPoint.Win.Spread.NonEmptyItemFlag.Data);
					object [,] myData = excelSheet.Sheets[sheet].GetArray(1,0,lastRow,lastColumn+1);
					//skips row 0 which is where the variable names areso that if Windows data is selected, default output takes care of that
					//row 0 being the variable names
					fpSpread1.Sheets[0].SetArray(0,0, myData);
					object [,] varNames = excelSheet.Sheets[sheet].GetArray(0,0,1,lastColumn+1);
					for (int jj = 0; jj < lastColumn+1; jj++)
					{
						fpSpread1.Sheets[0].ColumnHeader.Cells[1, jj].Value = varNames[0, jj];
					}
					SheetName = excelSheet.Sheets[sheet].SheetName;

				}
				return openSuccessful;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Builds a new workbook from the control's first sheet and saves it, the reverse of
		/// ImportFromExcelFile: column header row 1 becomes row 0, and data rows 0 to lastRow
		/// become rows 1 to lastRow+1. The result of SaveExcel is returned, and any exception is
		/// left to the caller.
		/// </summary>
		public bool ExportToExcelFile(string fileName)
		{
			int lastRow = fpSpread1.Sheets[0].GetLastNonEmptyRow(FarPoint.Win.Spread.NonEmptyItemFlag.Data);
			int lastColumn = fpSpread1.Sheets[0].GetLastNonEmptyColumn(FarPoint.Win.Spread.NonEmptyItemFlag.Data);		
			FpSpread excelSheet = new FpSpread();
            FarPoint.Win.Spread.SheetView shViewTmp = new SheetView();
            excelSheet.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[1] { shViewTmp });
			// Above 400 used rows the target sheet is sized to lastRow plus 100, so 450 becomes
			// 550, which covers the data shifted down by one row.
			if (lastRow > 400)
			{
				excelSheet.ActiveSheet.RowCount = lastRow + 100;
			}
			// With lastRow 9 and lastColumn 2 this reads rows 0 to 9 by columns 0 to 2, which
			// SetArray then places at rows 1 to 10.
			object [,] myData = fpSpread1.Sheets[0].GetArray(0,0,(lastRow+1),lastColumn+1);
			excelSheet.Sheets[0].SetArray(1,0, myData);
			for(int ii = 0; ii < lastColumn+1; ii++)
			{
				excelSheet.Sheets[0].Cells[0,ii].Value = fpSpread1.Sheets[0].ColumnHeader.Cells[1, ii].Value;
			}
			bool isExported = excelSheet.SaveExcel(fileName,FarPoint.Win.Spread.Model.IncludeHeaders.None);
			return isExported;
		}
	}
}
