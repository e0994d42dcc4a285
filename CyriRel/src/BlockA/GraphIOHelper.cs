using System;
using SysaVo.ChartFX;
using System.Windows.Forms;
using System.IO;

namespace BlockA
{
	/// <summary>
	/// Descriptions of Graph Load and Save.
	/// </summary>
	public class GraphIOHelper
	{
		private string fileName;
		private SysaVo.ChartFX.Chart chart1;

		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}
		/// <summary>
		/// This method will load saved file from the disk.
		/// </summary>
		/// <param name="fileName"></param>
		public bool GraphLoadFile(string fileName)
		{
			// The name is stored before the import is tried. After a failed load, FileName still
			// holds the path that failed, and a later GraphSaveFile will write to it.
			FileName = fileName;
			 
			try
			{
				 chart1.Import(SysaVo.ChartFX.FileFormat.Native, fileName);
				
				LogMessage.LogInformation(FileName + " loaded!");
				return true;
			}
			catch(Exception exp)
			{
				if(fileName != null)
				{
					LogMessage.LogInformation("Unable to open " + fileName + ". Check the validity of this file" + exp.Message);
				}
				else
				{
					LogMessage.LogInformation("Unable to open file. Check the validity of this file" + exp.Message);
				}
				
				// Any exception from the import is logged and turned into false, so callers only
				// see success or failure.
				return false;
			}
		}
		/// <summary>
		/// User modified the file
		/// </summary>
		public bool isModified = false;
		
		public GraphIOHelper(SysaVo.ChartFX.Chart chart1)
		{
			this.chart1 = chart1;
		}
		/// <summary>
		/// Replicated for each diagram, This is Wrapper even from View/Menu items are called. Either launches SaveAS dialog or saves the file to disk
		/// </summary>
		public bool GraphSaveFile()
		{
			// A missing name, or one that starts with "graph", is treated as never saved, so the
			// user is asked for a path instead of writing straight away.
			if(FileName == null || FileName.StartsWith("graph"))
			{
				return GraphSaveAsFileDialog();
				
			}
            try
            {
                ((ChartCore)chart1).Export(FileFormat.Native, fileName);
                // The modified flag is cleared only after the export succeeds. A failed save
                // leaves it unchanged and returns false.
                isModified = false;
                LogMessage.LogInformation(FileName + " successfully saved!");
                return true;
            }
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// SaveAs File Dialog
		/// </summary>
		public bool GraphSaveAsFileDialog()
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.AddExtension = true;
			saveFileDialog1.OverwritePrompt = true;
			saveFileDialog1.ShowHelp = false;
			saveFileDialog1.InitialDirectory = "c:\\";
			saveFileDialog1.Filter = "graph files (*.gst)|*.gst";
			SysaVo.ChartFX.FileFormat myFormat = SysaVo.ChartFX.FileFormat.Native; 
			saveFileDialog1.ValidateNames = true;
			saveFileDialog1.FilterIndex = 0;
			Stream myStream;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // OpenFile creates the chosen file. The stream is closed again before Export
                    // writes to the same path by name.
                    myStream = saveFileDialog1.OpenFile();
                    // FileName is set before the export, so the failure message below names the
                    // chosen file.
                    FileName = saveFileDialog1.FileName;
                    myStream.Close();
                    myFormat = FileFormat.Native;
                    ((ChartCore)chart1).Export(myFormat, fileName);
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
                // Returns false when the user cancels, so callers treat a cancel the same as a
                // failed save.
                return false;
            }
		}
		/// <summary>
		/// Get the just file name, Not to be replicated as this is a helper not from Replicated diagram
		/// </summary>
		public string GetJustFileName()
		{
			if(FileName == null)
			{
				return "";
			}
			// Returns an empty string when no name is set. Otherwise, for example,
			// "c:\\data\\a.gst" gives "a.gst".
			return GetLastWordAfterDelimiter(FileName, '\\');
		}
		/// <summary>
		/// GetLastWord of FileName String
		/// </summary>
		/// <param name="word"></param>
		/// <param name="delimiter"></param>
		private string GetLastWordAfterDelimiter(string word, char delimiter)
		{
			// pos is -1 when the delimiter is absent, so the whole word is returned. A word ending
			// in the delimiter gives an empty string.
			int pos = word.LastIndexOf(delimiter);
			
			string firstWord = word.Substring(pos + 1, word.Length - (pos + 1));

			return firstWord;
		}
 }	
}
