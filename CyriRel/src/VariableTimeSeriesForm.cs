/*
 * Lets the user choose exactly one Values variable and an optional group variable, then builds a
 * SelectedData from the column indices. LoadData fills the left list and the combo box from the
 * data cache. The select button swaps the chosen variable into a single-slot right list, and the
 * deselect button empties it. OK reports an empty choice through an ErrorProvider icon instead of
 * a message box, and Cancel closes the form without setting selectedData.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// Summary description for VariableTimeSeriesForm.
	/// </summary>

	public class VariableTimeSeriesForm : System.Windows.Forms.Form
	{

		private System.Windows.Forms.ComboBox comboBoxSelectedGroupVariable;
		private System.Windows.Forms.Label lblGroupByVar;
		/// <summary>
		/// Holds at most one item, because btnSelectXAxis_Click empties it before adding.
		/// MultiSelect is off on both lists.
		/// </summary>
		private System.Windows.Forms.ListView xListView;
		private System.Windows.Forms.Button btnDeselectXAxis;
		private System.Windows.Forms.Button btnSelectXAxis;
		private System.Windows.Forms.Label lblSelectXAxis;
		private System.Windows.Forms.Button btnOptions;
		private System.Windows.Forms.Label lblVariables;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ListView leftListView;

		// GUI Type
		private GUITYPE guiType = GUITYPE.NONE;

		// Domain model created when the data file is loaded
		private IDataCache dataCache = null;
		
		// The product name is used for message boxes etc
		private string productName = "";

		// Domain model that is created when the OK is clicked.
		// Might be null if the user hits cancel.
		private ISelectedData selectedData = null;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shows an error icon beside xListView when OK is pressed with no variable chosen; a
		/// successful select clears it.
		/// </summary>
		private System.Windows.Forms.ErrorProvider errorProvider1;
		
		/// <summary>
		/// The fixed title set here replaces the designer's Text.
		/// </summary>
		public VariableTimeSeriesForm(String productName, GUITYPE guiType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.productName = productName;
			this.Text = "Select Trend Event Variables";
			this.guiType = guiType;
			if (guiType == GUITYPE.STANDALONE)
				btnOptions.Visible = false;


			// The left list is sorted by the ID column index; the right list is not sorted.
			AddHeaders(leftListView, true, true);			
			AddHeaders(xListView, false, true);			
		}

		//---------------------------------------------------------------------
		// Clean up any resources being used.
		//---------------------------------------------------------------------

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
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
			this.leftListView = new System.Windows.Forms.ListView();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			// 
			// comboBoxSelectedGroupVariable
			// 
			this.comboBoxSelectedGroupVariable.Location = new System.Drawing.Point(336, 152);
			this.comboBoxSelectedGroupVariable.Name = "comboBoxSelectedGroupVariable";
			this.comboBoxSelectedGroupVariable.Size = new System.Drawing.Size(224, 21);
			this.comboBoxSelectedGroupVariable.TabIndex = 119;
			// 
			// lblGroupByVar
			// 
			this.lblGroupByVar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblGroupByVar.Location = new System.Drawing.Point(344, 120);
			this.lblGroupByVar.Name = "lblGroupByVar";
			this.lblGroupByVar.Size = new System.Drawing.Size(216, 24);
			this.lblGroupByVar.TabIndex = 118;
			this.lblGroupByVar.Text = "Group Variable (Optional)";
			this.lblGroupByVar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// xListView
			// 
			this.xListView.Location = new System.Drawing.Point(336, 40);
			this.xListView.MultiSelect = false;
			this.xListView.Name = "xListView";
			this.xListView.Size = new System.Drawing.Size(224, 56);
			this.xListView.TabIndex = 116;
			// 
			// btnDeselectXAxis
			// 
			this.btnDeselectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDeselectXAxis.Location = new System.Drawing.Point(256, 72);
			this.btnDeselectXAxis.Name = "btnDeselectXAxis";
			this.btnDeselectXAxis.Size = new System.Drawing.Size(64, 23);
			this.btnDeselectXAxis.TabIndex = 114;
			this.btnDeselectXAxis.Text = "<<";
			this.btnDeselectXAxis.Click += new System.EventHandler(this.btnDeselectXAxis_Click);
			// 
			// btnSelectXAxis
			// 
			this.btnSelectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSelectXAxis.Location = new System.Drawing.Point(256, 40);
			this.btnSelectXAxis.Name = "btnSelectXAxis";
			this.btnSelectXAxis.Size = new System.Drawing.Size(64, 23);
			this.btnSelectXAxis.TabIndex = 117;
			this.btnSelectXAxis.Text = ">>";
			this.btnSelectXAxis.Click += new System.EventHandler(this.btnSelectXAxis_Click);
			// 
			// lblSelectXAxis
			// 
			this.lblSelectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSelectXAxis.Location = new System.Drawing.Point(264, 16);
			this.lblSelectXAxis.Name = "lblSelectXAxis";
			this.lblSelectXAxis.Size = new System.Drawing.Size(296, 16);
			this.lblSelectXAxis.TabIndex = 115;
			this.lblSelectXAxis.Text = "Select Values/Measured Data Variable";
			this.lblSelectXAxis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnOptions
			// 
			this.btnOptions.Location = new System.Drawing.Point(256, 152);
			this.btnOptions.Name = "btnOptions";
			this.btnOptions.Size = new System.Drawing.Size(64, 23);
			this.btnOptions.TabIndex = 113;
			this.btnOptions.Text = "Options";
			this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
			// 
			// lblVariables
			// 
			this.lblVariables.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblVariables.Location = new System.Drawing.Point(16, 16);
			this.lblVariables.Name = "lblVariables";
			this.lblVariables.Size = new System.Drawing.Size(216, 16);
			this.lblVariables.TabIndex = 112;
			this.lblVariables.Text = "Variables";
			this.lblVariables.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(472, 200);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 110;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(352, 200);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 109;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// leftListView
			// 
			this.leftListView.Location = new System.Drawing.Point(16, 40);
			this.leftListView.MultiSelect = false;
			this.leftListView.Name = "leftListView";
			this.leftListView.Size = new System.Drawing.Size(224, 184);
			this.leftListView.TabIndex = 105;
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// VariableTimeSeriesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(576, 238);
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
			this.Controls.Add(this.leftListView);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VariableTimeSeriesForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Time Series Variables";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Always loads the full variable list, with no detect-column filtering. A second call
		/// appends duplicates.
		/// </summary>
		public void LoadData(IDataCache dataCache) 
		{
			this.dataCache = dataCache;
			AddItemsToLeftListView(dataCache.GetVariableArrayForListView());
			AddItemsToGroupComboBox(dataCache.GetPossibleGroupVariableArray());
			// Selecting the first item in the left list view
			if (leftListView.Items.Count > 0)
				leftListView.Items[0].Selected = true;
		}

		public ISelectedData GetSelectedData() 
		{
			return this.selectedData;
		}

		//---------------------------------------
		// A helper method to add column headers
		// to the list view.
		//---------------------------------------

		private void AddHeader(ListView listView)
		{
			listView.HideSelection = false;
			listView.View = View.List;
			listView.GridLines = false;
			listView.FullRowSelect = true;

			ColumnHeader column = new ColumnHeader();
			column.Text = "Filename";
			column.Width = 220;
			listView.Columns.Add(column);

		}
		//-[AddHeader]----------------------------

				
		//---------------------------------------
		// A helper method to add column headers
		// to the two list views.
		//---------------------------------------

		private void AddHeaders(ListView listView, bool autoSort, bool addVarCount)
		{

			listView.HideSelection = false;
			listView.View = View.Details;
			listView.GridLines = false;
			listView.FullRowSelect = true;
			if (autoSort)
			{
				// 2 - 1 = 1 is the position of the ID column added below.
				int columnClicked = 2;
				listView.ListViewItemSorter = new CompareListViewItems(columnClicked - 1, false);
			}

			ColumnHeader column = new ColumnHeader();
			column.Text = "Name";
			column.Width = 125;
			listView.Columns.Add(column);

			column = new ColumnHeader();
			column.Text = "ID";
			column.Width = 40;
			listView.Columns.Add(column);

			if ( addVarCount )
			{
				column = new ColumnHeader();
				column.Text = "Count";
				column.Width = 55;
				listView.Columns.Add(column);
			}

		}
		//-[AddHeaders]---------------------------

		private void AddItemsToGroupComboBox(Variable[] variableArray)
		{
			// The combo box stores the Variable objects, so btnOK_Click can cast SelectedItem back
			// to Variable.
			for (int i = 0; i < variableArray.Length; i++)
			{
				comboBoxSelectedGroupVariable.Items.Add(variableArray[i]);
			}		
		}

		//---------------------------------------------------------------------

		private void AddItemsToLeftListView(Variable[] variableArray)
		{

			// Each row shows the name, colIndex and variableSize, and keeps the Variable in Tag.
			for (int i = 0; i < variableArray.Length; i++)
			{
				ListViewItem item = new ListViewItem();
				item.Text = variableArray[i].variableName;
				item.SubItems.Add(variableArray[i].colIndex.ToString());
				item.SubItems.Add(variableArray[i].variableSize.ToString());
				item.Tag = variableArray[i];
				leftListView.Items.Add(item);
			}
		}
		//-[AddItemsToLeftListView]---------------

		/// <summary>
		/// This methods returns the selected column index in the XAxis
		/// list view
		/// </summary>
		/// 
		/// <returns>The selected column index.</returns>
		/// 
		private int GetXSelectedColumnIndex() 
		{
			// Only element 0 is returned. btnOK_Click calls this only after checking the list is
			// not empty, since columns[0] would throw on an empty list.
			int[] columns = new int[xListView.Items.Count];
			int i = 0;
			foreach (ListViewItem item in xListView.Items) 
			{
				columns[i++] = ((Variable)item.Tag).colIndex;
			}
			return columns[0];
		}




		//---------------------------------------------------------
		// Event Handling
		//---------------------------------------------------------

	private void btnSelectXAxis_Click(object sender, System.EventArgs e) 
	{

		// Delete all items in the selected list
		if ( xListView.Items.Count != 0 )
		{
			// Returns the current choice to the left list first, so at most one variable remains
			// selected.
			foreach(ListViewItem item in xListView.Items) 
			{
				xListView.Items.Remove(item);
				leftListView.Items.Add((ListViewItem) item.Clone());

			}
		}

		ListView.SelectedListViewItemCollection selectedItems = leftListView.SelectedItems;

		// If nothing is selected on the left, the earlier choice has already been moved back, so
		// the right list is left empty.
		if (selectedItems.Count == 0)
		{
			return;
		}
		// Clears any error icon left by a failed OK.
		errorProvider1.SetError(xListView, "");
		foreach(ListViewItem item in selectedItems) {
			leftListView.Items.Remove(item);
			xListView.Items.Add((ListViewItem) item.Clone());

			
		}
	}


	private void btnDeselectXAxis_Click(object sender, System.EventArgs e) {

		if (xListView.Items.Count == 0)
		{
			return;
		}
		// Moves the chosen variable back to the left list.
		foreach(ListViewItem item in xListView.Items) 
		{
			xListView.Items.Remove(item);
			leftListView.Items.Add((ListViewItem) item.Clone());

		}
	}

		private void btnOptions_Click(object sender, System.EventArgs e)
		{
			GUIGenerator guiGenerator = GUIGenerator.CreateInstance();
			guiGenerator.CreateGUI(guiType);
		}

		/// <summary>
		/// For a form shown with ShowDialog, Close ends it with DialogResult.Cancel, and
		/// selectedData stays null.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e) {

			this.Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			bool mustStop = false;
			if (xListView.Items.Count == 0) 
			{				
				mustStop = true;
				// The dialog stays open, and the icon beside the list explains why.
				errorProvider1.SetError(xListView, "You must select a Values variable!");
			}
			if (!mustStop)
			{
				Variable group = (Variable) comboBoxSelectedGroupVariable.SelectedItem;
				// -1 stands for no group variable chosen.
				int groupColumn = ( group == null ) ? -1 : group.colIndex;
				int y = this.GetXSelectedColumnIndex();
			
				this.selectedData =
					new SelectedData(y, -1, groupColumn);
				// A result keeps the form alive so GetSelectedData can still be read after OK.
				this.DialogResult = DialogResult.OK;
			}
		}


	}
}
