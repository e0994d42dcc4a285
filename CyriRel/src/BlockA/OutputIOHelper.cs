/*
 * Loads, saves and exports the spreadsheet held by an FpSpread control, which callers must assign
 * through FpSpread1 before any call because every method uses it without a null check. FileName is
 * the shared state: loading and a native "save as" both replace it, OutputSaveFile reuses it, and
 * GetJustFileName trims it for display. A save either writes straight to FileName or falls back to
 * a save dialog, and a successful native save clears isModified. Every operation reports through
 * LogMessage and returns false rather than throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace BlockA
{
	/// <summary>
	/// Summary description for OutputIOHelper.
	/// </summary>
	public class OutputIOHelper
	{
		SheetView fpSpread1_Sheet1 = null;
		FpSpread fpSpread1 = null;
		/// <summary>
		/// Cleared after each successful native save; the Excel export leaves it unchanged.
		/// </summary>
		public  bool isModified = false;
		private string fileName;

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

		public OutputIOHelper()
		{
		}

		public bool OutputLoadFile(string fileName)
		{
			// FileName is replaced before the open is tried, so after a failed load it still names
			// the attempted file and a later OutputSaveFile targets that path.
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

		public bool OutputSaveFile()
		{
            // Only the start of the whole string is tested, case-sensitively: "output1.ost" goes
            // to the dialog, while "c:\data\output1.ost" is saved in place.
            if ((FileName == null) || (FileName.StartsWith("output")))
			{
				return OutputSaveAsFileDialog();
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

		public bool OutputSaveAsFileDialog()
		{
			SaveFileDialog OutputSaveAsDialog = new SaveFileDialog();
			OutputSaveAsDialog.AddExtension = true;
			OutputSaveAsDialog.OverwritePrompt = true;
			OutputSaveAsDialog.ShowHelp = false;
			OutputSaveAsDialog.InitialDirectory = "c:\\";
			OutputSaveAsDialog.Filter = "output files (*.ost)|*.ost";
			OutputSaveAsDialog.ValidateNames= true;
			OutputSaveAsDialog.FilterIndex = 0;
			if (OutputSaveAsDialog.ShowDialog() ==DialogResult.OK)
			{
				try
				{			
					// FileName takes the chosen path before the write, so it changes even when the
					// save then fails, and the error message names the new path.
					FileName = OutputSaveAsDialog.FileName;
					Stream osSave = OutputSaveAsDialog.OpenFile();
					fpSpread1.Save (osSave,false);
					osSave.Close(); 
					isModified = false;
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

		public bool OutputSaveAsExcelFileDialog()
		{
			SaveFileDialog OutputSaveAsDialog = new SaveFileDialog();
			OutputSaveAsDialog.AddExtension = true;
			OutputSaveAsDialog.OverwritePrompt = true;
			OutputSaveAsDialog.ShowHelp = false;
			OutputSaveAsDialog.InitialDirectory = "c:\\";
			OutputSaveAsDialog.Filter = "Excel Workbook (*.xls)|*.xls";
			OutputSaveAsDialog.ValidateNames= true;
			OutputSaveAsDialog.FilterIndex = 0;
			if (OutputSaveAsDialog.ShowDialog() ==DialogResult.OK)
			{
				try
				{			
					// The .xls path is kept apart from FileName, so a later
					// OutputSaveFile still writes the native format to the native path.
					string excelFileName = OutputSaveAsDialog.FileName;
					fpSpread1.SaveExcel(excelFileName,FarPoint.Win.Spread.Model.IncludeHeaders.None);
					LogMessage.LogInformation(excelFileName + " successfully exported!");
					return true;
				}
				catch
				{
					LogMessage.LogInformation("Unable to export to " + OutputSaveAsDialog.FileName);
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
				return GetLastWordAfterDelimiter(FileName,'\\');
			}
		}

		private string GetLastWordAfterDelimiter(string word, char delimiter)
		{
			// LastIndexOf gives -1 when there is no backslash, so the whole string comes back;
			// "c:\data\run.ost" yields "run.ost", and an empty name yields an empty string.
			int startIndex = word.LastIndexOf(delimiter) ;
			string justFileName = word.Substring(startIndex + 1, word.Length - (startIndex + 1));
			return  justFileName;
		}
	}
}
