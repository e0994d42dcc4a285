/*
 * Creates worksheet, output and graph child windows inside the main MDI form and lists each one in
 * the form's list view. The shared WindowGenerator must get the main form through
 * SetMainFormInstance before CreateWindow is called, because both methods read that form's list
 * view. CreateWindow first asks get_Unique_Name for a name that is not already listed. It then
 * builds the window, gives it that name plus the type's extension, and adds a selected list entry
 * whose Tag holds the window.
 */
namespace CyriRel
{	
	using System;
	using System.Windows.Forms;
	using ChartFX;
	using FarPoint.Win.Spread;
	using FarPoint.Win.Spread.Sorting;

	public class WindowGenerator
	{
		//This class is used as a singleton
		private static WindowGenerator windowGenerator = null;
		/// <summary>
		/// Null until SetMainFormInstance runs, and CreateWindow and get_Unique_Name dereference it
		/// with no check.
		/// </summary>
		private CyriRelForm mainForm = null;

		private WindowGenerator()
		{
		}

		public void SetMainFormInstance(CyriRelForm mainForm)
		{
			this.mainForm = mainForm;
		}
		
		public static WindowGenerator GetInstance()
		{
			if(windowGenerator == null)
			{
				windowGenerator = new WindowGenerator();
			}
			return windowGenerator;
		}

        public object CreateWindow(WINDOW_TYPE windowType, string fileName)
		{
			object window = null;
            string name_New;

            // The extension chosen here must match the one appended in the second switch, because
            // get_Unique_Name tests name plus extension but returns the name without it.
            switch (windowType)
            {
                case WINDOW_TYPE.WORKSHEET:
                    name_New = get_Unique_Name(fileName, ".wst");
                    break;
                case WINDOW_TYPE.OUTPUT:
                    name_New = get_Unique_Name(fileName, ".ost");
                    break;
                case WINDOW_TYPE.GRAPH:
                    name_New = get_Unique_Name(fileName, ".gst");
                    break;
                default:
                    throw new Exception("Unrecognized window type" + windowType);
            }

			ListViewItem item = new ListViewItem();

            switch (windowType)
            {
                case WINDOW_TYPE.WORKSHEET:
                    window = new Worksheet(mainForm.productName, mainForm.ROW_SIZE, mainForm.COLUMN_SIZE);
                   ((Worksheet)window).MdiParent = mainForm;
                    ((Worksheet)window).SetFileName(name_New + ".wst");
                    // Index 0, 1 or 2 picks the list view icon for the window type.
                    item.ImageIndex = 0;
                    break;
                case WINDOW_TYPE.OUTPUT:
                    window = new Output();
                    ((Output)window).MdiParent = mainForm;
                    ((Output)window).SetFileName(name_New + ".ost");
                    item.ImageIndex = 1;
                    break;
                case WINDOW_TYPE.GRAPH:
                    window = new Graph();
                    ((Graph)window).MdiParent = mainForm;
                    ((Graph)window).SetFileName(name_New + ".gst");
                    item.ImageIndex = 2;
                    break;
                default:
                    throw new Exception("Unrecognized window type" + windowType);
            }


			// The list text comes from the window's ToString, and get_Unique_Name compares new
			// names against this text, so uniqueness depends on ToString yielding the file name
			// with extension.
			item.Text = window.ToString();
			item.Tag = window;

			// Selected once it is listed (Mono's list view fails when a selected item is added),
			// so it becomes the selected entry.
			mainForm.listView1.Items.Add(item);
			item.Selected = true;

			mainForm.listView1.Select();

			return window;
		}

        /// <summary>
        /// Returns the name unchanged if name plus extension is not listed yet, and otherwise tries
        /// the suffixes _a to _z in order. For example, "Data" with "Data.wst" and "Data_a.wst"
        /// listed gives "Data_b".
        /// </summary>
        string get_Unique_Name(string name, string extension)
        {
            int count = mainForm.listView1.Items.Count;
          
            string newname;
              System.Windows.Forms.ListViewItem _item;
            bool match = false;
            newname = name + extension;

            for (int i = 0; i < count; i++)
            {

                _item = mainForm.listView1.Items[i];
                // Both sides are upper-cased, so "data.WST" counts as a match for "Data.wst".
                if (newname.ToUpper() == _item.Text.ToUpper())
                {
                    match = true;
                    break;
                }
            }
            if (!match) return name;              

            for (char i = 'a'; i <= 'z'; i++)
            {
                newname = name + "_" + i + extension;
                
                match = false;
                for (int j = 0; j < count; j++)
                {
                    _item = mainForm.listView1.Items[j];
                    if (newname.ToUpper() == _item.Text.ToUpper())
                    {
                        match = true;
                    }
                }
                if (!match)
                {
                    return name + "_" + i;
                }


            }


            // Reached only when all 26 suffixed names are taken, and it returns the plain name.
            return name;
        }
	}
}
