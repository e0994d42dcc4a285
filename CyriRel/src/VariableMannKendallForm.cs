/*
 * Runs a variable-selection dialog for a Mann-Kendall trend job. LoadData fills a sorted left list
 * with the data cache's variables and fills a combo box with possible group variables. The ">>"
 * and "<<" buttons move a variable between the left list and the single-slot Values and Event/Time
 * lists. OK requires a Values variable and packs the chosen column indices into an ISelectedData,
 * using -1 for a missing event or group variable. Callers should construct the form, call LoadData
 * before showing it, and read GetSelectedData afterwards; it stays null unless OK passed
 * validation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// VariableMannKendallForm contains the controls necessary for allowing the user
	/// to select variables for a Mann-Kendall trend job, which include 1 values
	/// var, an optional event/time var and an optional group var
	/// </summary>
	public class VariableMannKendallForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboBoxSelectedGroupVariable;
		private System.Windows.Forms.Label lblGroupByVar;
		private System.Windows.Forms.ListView xListView;
		private System.Windows.Forms.Button btnDeselectXAxis;
		private System.Windows.Forms.Button btnSelectXAxis;
		private System.Windows.Forms.Label lblSelectXAxis;
		private System.Windows.Forms.Button btnOptions;
		private System.Windows.Forms.Label lblVariables;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ListView yListView;
		private System.Windows.Forms.Button btnDeselectYAxis;
		private System.Windows.Forms.Button btnSelectYAxis;
		private System.Windows.Forms.ListView leftListView;
		private System.Windows.Forms.Label llblSelectYAxisVariable;
        private System.Windows.Forms.Label labelEventsClarification;
		private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ErrorProvider errorProvider2;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private GUITYPE guiType = GUITYPE.NONE;

		private IDataCache dataCache = null;
		private string productName = "";

		private ISelectedData selectedData = null;

		public VariableMannKendallForm(string productName, GUITYPE guiType)
		{
			InitializeComponent();
			this.productName = productName;
			this.Text = "Select Trend Event Variables";
			this.guiType = guiType;
			// In AUTO mode the Options dialog is not offered, so its button is hidden.
			if(guiType == GUITYPE.AUTO)	// No need for options
				this.btnOptions.Visible = false;

			// Only the source list sorts itself. All three lists get the Count column, so a cloned
			// item's subitems line up wherever it is moved.
			AddHeaders(this.leftListView, true, true); 
            AddHeaders(this.yListView, false, true);
            AddHeaders(this.xListView, false, true);
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ( components != null )
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxSelectedGroupVariable = new System.Windows.Forms.ComboBox();
            this.lblGroupByVar = new System.Windows.Forms.Label();
            this.xListView = new System.Windows.Forms.ListView();
            this.btnDeselectXAxis = new System.Windows.Forms.Button();
            this.btnSelectXAxis = new System.Windows.Forms.Button();
            this.lblSelectXAxis = new System.Windows.Forms.Label();
            this.btnOptions = new System.Windows.Forms.Button();
            this.lblVariables = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.yListView = new System.Windows.Forms.ListView();
            this.btnDeselectYAxis = new System.Windows.Forms.Button();
            this.btnSelectYAxis = new System.Windows.Forms.Button();
            this.leftListView = new System.Windows.Forms.ListView();
            this.llblSelectYAxisVariable = new System.Windows.Forms.Label();
            this.labelEventsClarification = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider();
            this.SuspendLayout();
            // 
            // comboBoxSelectedGroupVariable
            // 
            this.comboBoxSelectedGroupVariable.Location = new System.Drawing.Point(336, 272);
            this.comboBoxSelectedGroupVariable.Name = "comboBoxSelectedGroupVariable";
            this.comboBoxSelectedGroupVariable.Size = new System.Drawing.Size(224, 21);
            this.comboBoxSelectedGroupVariable.TabIndex = 103;
            // 
            // lblGroupByVar
            // 
            this.lblGroupByVar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblGroupByVar.Location = new System.Drawing.Point(344, 240);
            this.lblGroupByVar.Name = "lblGroupByVar";
            this.lblGroupByVar.Size = new System.Drawing.Size(216, 24);
            this.lblGroupByVar.TabIndex = 102;
            this.lblGroupByVar.Text = "Group Variable (Optional)";
            this.lblGroupByVar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // xListView
            // 
            this.xListView.Location = new System.Drawing.Point(336, 168);
            this.xListView.MultiSelect = false;
            this.xListView.Name = "xListView";
            this.xListView.Size = new System.Drawing.Size(224, 48);
            this.xListView.TabIndex = 100;
            // 
            // btnDeselectXAxis
            // 
            this.btnDeselectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnDeselectXAxis.Location = new System.Drawing.Point(256, 208);
            this.btnDeselectXAxis.Name = "btnDeselectXAxis";
            this.btnDeselectXAxis.Size = new System.Drawing.Size(64, 23);
            this.btnDeselectXAxis.TabIndex = 98;
            this.btnDeselectXAxis.Text = "<<";
            this.btnDeselectXAxis.Click += new System.EventHandler(this.btnDeselectXAxis_Click);
            // 
            // btnSelectXAxis
            // 
            this.btnSelectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnSelectXAxis.Location = new System.Drawing.Point(256, 168);
            this.btnSelectXAxis.Name = "btnSelectXAxis";
            this.btnSelectXAxis.Size = new System.Drawing.Size(64, 23);
            this.btnSelectXAxis.TabIndex = 101;
            this.btnSelectXAxis.Text = ">>";
            this.btnSelectXAxis.Click += new System.EventHandler(this.btnSelectXAxis_Click);
            // 
            // lblSelectXAxis
            // 
            this.lblSelectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSelectXAxis.Location = new System.Drawing.Point(336, 144);
            this.lblSelectXAxis.Name = "lblSelectXAxis";
            this.lblSelectXAxis.Size = new System.Drawing.Size(224, 16);
            this.lblSelectXAxis.TabIndex = 99;
            this.lblSelectXAxis.Text = "Select Values/Measured Data Variable";
            this.lblSelectXAxis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOptions
            // 
            this.btnOptions.Location = new System.Drawing.Point(256, 288);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(64, 23);
            this.btnOptions.TabIndex = 97;
            this.btnOptions.Text = "Options";
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // lblVariables
            // 
            this.lblVariables.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblVariables.Location = new System.Drawing.Point(16, 16);
            this.lblVariables.Name = "lblVariables";
            this.lblVariables.Size = new System.Drawing.Size(216, 16);
            this.lblVariables.TabIndex = 96;
            this.lblVariables.Text = "Variables";
            this.lblVariables.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(472, 320);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 94;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(352, 320);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 93;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // yListView
            // 
            this.yListView.Location = new System.Drawing.Point(336, 72);
            this.yListView.MultiSelect = false;
            this.yListView.Name = "yListView";
            this.yListView.Size = new System.Drawing.Size(224, 48);
            this.yListView.TabIndex = 92;
            // 
            // btnDeselectYAxis
            // 
            this.btnDeselectYAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnDeselectYAxis.Location = new System.Drawing.Point(256, 104);
            this.btnDeselectYAxis.Name = "btnDeselectYAxis";
            this.btnDeselectYAxis.Size = new System.Drawing.Size(64, 23);
            this.btnDeselectYAxis.TabIndex = 91;
            this.btnDeselectYAxis.Text = "<<";
            this.btnDeselectYAxis.Click += new System.EventHandler(this.btnDeselectYAxis_Click);
            // 
            // btnSelectYAxis
            // 
            this.btnSelectYAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnSelectYAxis.Location = new System.Drawing.Point(256, 64);
            this.btnSelectYAxis.Name = "btnSelectYAxis";
            this.btnSelectYAxis.Size = new System.Drawing.Size(64, 23);
            this.btnSelectYAxis.TabIndex = 90;
            this.btnSelectYAxis.Text = ">>";
            this.btnSelectYAxis.Click += new System.EventHandler(this.btnSelectYAxis_Click);
            // 
            // leftListView
            // 
            this.leftListView.Location = new System.Drawing.Point(16, 40);
            this.leftListView.MultiSelect = false;
            this.leftListView.Name = "leftListView";
            this.leftListView.Size = new System.Drawing.Size(224, 304);
            this.leftListView.TabIndex = 89;
            // 
            // llblSelectYAxisVariable
            // 
            this.llblSelectYAxisVariable.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llblSelectYAxisVariable.Location = new System.Drawing.Point(336, 16);
            this.llblSelectYAxisVariable.Name = "llblSelectYAxisVariable";
            this.llblSelectYAxisVariable.Size = new System.Drawing.Size(224, 16);
            this.llblSelectYAxisVariable.TabIndex = 95;
            this.llblSelectYAxisVariable.Text = "Select Event/Time Variable";
            this.llblSelectYAxisVariable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelEventsClarification
            // 
            this.labelEventsClarification.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelEventsClarification.Location = new System.Drawing.Point(320, 40);
            this.labelEventsClarification.Name = "labelEventsClarification";
            this.labelEventsClarification.Size = new System.Drawing.Size(256, 23);
            this.labelEventsClarification.TabIndex = 104;
            this.labelEventsClarification.Text = "Required only if graphics option selected";
            this.labelEventsClarification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            // 
            // VariableMannKendallForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(576, 358);
            this.Controls.Add(this.labelEventsClarification);
            this.Controls.Add(this.comboBoxSelectedGroupVariable);
            this.Controls.Add(this.lblGroupByVar);
            this.Controls.Add(this.xListView);
            this.Controls.Add(this.btnDeselectXAxis);
            this.Controls.Add(this.btnSelectXAxis);
            this.Controls.Add(this.lblSelectXAxis);
            this.Controls.Add(this.btnOptions);
            this.Controls.Add(this.lblVariables);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.yListView);
            this.Controls.Add(this.btnDeselectYAxis);
            this.Controls.Add(this.btnSelectYAxis);
            this.Controls.Add(this.leftListView);
            this.Controls.Add(this.llblSelectYAxisVariable);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VariableMannKendallForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mann-Kendall Variables";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// This must run before the dialog is shown, because the lists and combo box start empty.
        /// </summary>
        public void LoadData(IDataCache dataCache)
		{
			this.dataCache = dataCache;

			AddItemsToLeftListView(dataCache.GetVariableArrayForListView());
            AddItemsToGroupComboBox(dataCache.GetPossibleGroupVariableArray());
			// Preselecting the first variable lets a ">>" click work immediately. Without a
			// selection the select handlers return after only emptying the target list.
			if(leftListView.Items.Count > 0)
				leftListView.Items[0].Selected = true;
		}

		/// <summary>
		/// This is null until btnOK_Click succeeds, so it is also null after Cancel or a failed OK.
		/// </summary>
		public ISelectedData GetSelectedData()
		{
			return selectedData;
		}

		/// <summary>
		/// Adds a single filename header to a list view
		/// </summary>
		/// <param name="listView">the ListView object</param> 
		private void AddHeader(ListView listView) 
		{ 
			// Set the view to show a list.
			listView.HideSelection = false;
			listView.View = View.List; 
			listView.GridLines = false; 
			listView.FullRowSelect = true;

			// Filename
			ColumnHeader fileNameHeader = new ColumnHeader(); 
			fileNameHeader.Text = "Filename"; 
			fileNameHeader.Width = 220; 
			listView.Columns.Add(fileNameHeader); 
		}

		/// <summary>
		/// Adds the variable headers to a list view
		/// </summary>
		/// <param name="listView">the ListView object</param> 
        private void AddHeaders(ListView listView, bool autoSort, bool addVarCount) 
		{ 
			// Set the view to show details.
			listView.HideSelection = false;
			listView.View = View.Details; 
			listView.GridLines = false; 
			listView.FullRowSelect = true;
			if (autoSort) 
			{	
				int colNum = 2;
				// Subtracting 1 turns column number 2 into index 1, the ID column added below, so
				// the left list is ordered by the variable IDs.
				listView.ListViewItemSorter = new CompareListViewItems(colNum - 1, false);
			}
			ColumnHeader nameHeader = new ColumnHeader(); 
			nameHeader.Text = "Name"; 
			nameHeader.Width = 125; 
			listView.Columns.Add(nameHeader); 

			// Adds 2nd column 
			ColumnHeader idHeader = new ColumnHeader(); 
			idHeader.Text = "ID";  
			idHeader.Width = 40;
			listView.Columns.Add(idHeader);

			// Adds 3rd column 
            if (addVarCount) 
            {
                ColumnHeader countHeader = new ColumnHeader();
                countHeader.Text = "Count";
                countHeader.Width = 55;
                listView.Columns.Add(countHeader);
            }
		}

		/// <summary>
		/// The Variable objects themselves are stored as items, so btnOK_Click can cast
		/// SelectedItem back to Variable and read colIndex.
		/// </summary>
		private void AddItemsToGroupComboBox(Variable[] variableArray)
		{
			for (int i=0; i<variableArray.Length; i++)
			{
                comboBoxSelectedGroupVariable.Items.Add(variableArray[i]);
			}
		}

		private void AddItemsToLeftListView(Variable[] variableArray)
		{
			for (int i=0; i<variableArray.Length; i++)
			{
				// Create corresponding ListViewItem
				ListViewItem listItem = new ListViewItem();
				listItem.Text = variableArray[i].variableName;
                // Subitems are added in the order of the Name, ID and Count headers.
                listItem.SubItems.Add(variableArray[i].colIndex.ToString());
				listItem.SubItems.Add(variableArray[i].variableSize.ToString());
				// The Variable kept in Tag is what the column-index getters cast back to read
				// colIndex.
				listItem.Tag = variableArray[i];
				leftListView.Items.Add(listItem);
			}
		}

		/// <summary>
		/// The event variable is optional, so an empty list yields -1, which btnOK_Click passes on
		/// to SelectedData as the y index.
		/// </summary>
		public int GetSelectedYColumnIndex()
		{
			if (yListView.Items.Count == 0)
				return -1;
			int[] result = new int[yListView.Items.Count];
			int i = 0;
			foreach(ListViewItem item in yListView.Items)
			{
                result[i++] = ((Variable)item.Tag).colIndex;
			}
			// The select handlers empty this list before moving in the single selected item, so
			// the first entry is the only one.
			return result[0];
		}

		/// <summary>
		/// There is no empty check here, because result[0] needs at least one item. btnOK_Click
		/// calls this only after confirming xListView is not empty.
		/// </summary>
		private int GetXSelectedColumnIndex()
		{
			int[] result = new int[xListView.Items.Count];
			int i = 0;
			foreach(ListViewItem item in xListView.Items)
			{
                result[i++] = ((Variable)item.Tag).colIndex;
			}
			return result[0];
		}

		private void btnSelectXAxis_Click(object sender, System.EventArgs e)
		{
			// Any earlier Values choice is returned to the left list first, so the Values list
			// never holds more than one variable.
			if (xListView.Items.Count != 0)
			{
				// Return current items in right list view to left
				foreach(ListViewItem item in xListView.Items)
				{
					xListView.Items.Remove(item);
					leftListView.Items.Add(((ListViewItem)item.Clone()));
				}
			}

			// Move selected item to right list view
			ListView.SelectedListViewItemCollection items = leftListView.SelectedItems;
			if (items.Count == 0)
				return;
			// This clears the "must select" error that a failed OK may have attached to the Values
			// list.
			errorProvider2.SetError(this.xListView, "");
			foreach(ListViewItem item in items)
			{
				leftListView.Items.Remove(item);
				xListView.Items.Add(((ListViewItem)item.Clone()));
			}
		}

		private void btnDeselectXAxis_Click(object sender, System.EventArgs e)
		{
			if (xListView.Items.Count == 0)
				return;

			// Return current items in right list view to left
			foreach(ListViewItem item in xListView.Items)
			{
				xListView.Items.Remove(item);
				leftListView.Items.Add(((ListViewItem)item.Clone()));
			}
		}

		/// <summary>
		/// This mirrors btnSelectXAxis_Click for the event/time list, which also holds at most one
		/// variable.
		/// </summary>
		private void btnSelectYAxis_Click(object sender, System.EventArgs e)
		{
			if (yListView.Items.Count != 0)
			{
				// Return current items in right list view to left
				foreach(ListViewItem item in yListView.Items)
				{
					yListView.Items.Remove(item);
					leftListView.Items.Add(((ListViewItem)item.Clone()));
				}
			}

			// Move selected item to right list view
			ListView.SelectedListViewItemCollection items = leftListView.SelectedItems;
			if (items.Count == 0)
				return;
			// This clears the "no events variable" warning that OK may have shown.
			errorProvider1.SetError(this.yListView, "");
			foreach(ListViewItem item in items)
			{
				leftListView.Items.Remove(item);
				yListView.Items.Add(((ListViewItem)item.Clone()));
			}
		}

		private void btnDeselectYAxis_Click(object sender, System.EventArgs e)
		{
			if (yListView.Items.Count == 0)
				return;

			// Return current items in right list view to left
			foreach(ListViewItem item in yListView.Items)
			{
				yListView.Items.Remove(item);
				leftListView.Items.Add(((ListViewItem)item.Clone()));
			}
		}

		private void btnOptions_Click(object sender, System.EventArgs e)
		{
			// A fresh GUIGenerator is obtained on each click, and it is given the guiType the form
			// was built with.
			GUIGenerator dlg = GUIGenerator.CreateInstance();
			dlg.CreateGUI(guiType);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The form closes without setting selectedData, so GetSelectedData returns null.
			this.Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Verify Event variable
			bool errors = false;
            // A missing event variable only attaches a warning and does not set errors, so OK
            // still proceeds with y = -1.
            if (yListView.Items.Count == 0) 
            {
                this.errorProvider1.SetError(this.yListView, "No events variable was selected - no graphics will be provided even if graphics were selected!");
            }

			// Only the Values variable is mandatory. Without it the error is shown, and the dialog
			// neither builds selectedData nor sets a result.
			if (xListView.Items.Count == 0) 
			{
				errors = true;
				this.errorProvider2.SetError(this.xListView, "You must select a Values variable!");
			}

			if (!errors)
			{
                Variable groupByVar = (Variable)(comboBoxSelectedGroupVariable.SelectedItem);
                // With no group chosen, SelectedItem is null and the group index becomes -1,
                // matching the -1 convention for a missing event variable.
                int groupByColIndex = (groupByVar == null)? -1 : groupByVar.colIndex;
				int x = GetXSelectedColumnIndex();
				int y = GetSelectedYColumnIndex();
				this.selectedData = new SelectedData(x, y, groupByColIndex);
				// A result rather than Close, so the caller can still read GetSelectedData from the
				// form afterwards.
				this.DialogResult = DialogResult.OK;
			}
		}
    }
}
