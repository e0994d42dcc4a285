/*
 * Lets the user move variables from a sorted list of available ones into a selected list,
 * optionally pick a group variable, and on OK turn the choice into a SelectedData. The constructor
 * sets up the list columns, and LoadData then fills the left list and the group combo box from the
 * data cache. The arrow buttons and double-clicks move items between the lists. OK runs CheckRules
 * and only then asks the cache for the matching detect columns. LoadData must therefore run before
 * OK, and the caller reads GetSelectedData once the dialog result is set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// Summary description for VariableSelectionForm.
	/// </summary>

	public class VariableSelectionForm : System.Windows.Forms.Form
	{

		System.Windows.Forms.Label lblGroupByVar;
		System.Windows.Forms.Label lblVariables;
		System.Windows.Forms.Label lblSelectedVariables;
		System.Windows.Forms.Button btnCancel;
		System.Windows.Forms.Button btnOK;
		System.Windows.Forms.Button btnLeft;
		System.Windows.Forms.Button btnRight;
		System.Windows.Forms.Button btnOptions;
		/// <summary>
		/// leftListView holds the variables still available and xListView the chosen ones; every
		/// item's Tag is the Variable it shows, which CheckRules and GetXSelectedColumnIndices cast
		/// back.
		/// </summary>
		System.Windows.Forms.ListView leftListView;
		System.Windows.Forms.ListView xListView;
		System.Windows.Forms.ComboBox comboBoxSelectedGroupVariable;

		// GUI Type
		private GUITYPE guiType = GUITYPE.NONE;

		// Domain model created when the data file is loaded
		private IDataCache dataCache = null;
		
		// The product name is used for message boxes etc
		private string productName = "";

		// Domain model that is created when the OK is clicked.
		// Might be null if the user hits cancel.
		private ISelectedData selectedData = null;

		// Controls whether mdl detection column are shown
		private bool enableNDs = true;
		/// <summary>
		/// InitializeComponent never assigns this, so the null check in Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Each failing branch of CheckRules sets this, and btnOK_Click shows it only after
		/// CheckRules returns false, so an old value is never shown.
		/// </summary>
		private string errorMessage = "";

		/// <summary>
		/// InitializeComponent must run first because the lines after it touch btnOptions and both
		/// list views.
		/// </summary>
		public VariableSelectionForm(String productName, String windowTitle, GUITYPE guiType, bool enableNDs)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.enableNDs = enableNDs;
			this.productName = productName;
			this.Text = windowTitle;
			this.guiType = guiType;
			
			// Hide the Options button if this GUI is used for 
			// the STANDALONE app.
			if (guiType == GUITYPE.STANDALONE)
				btnOptions.Visible = false;

			// Only the left list gets a sorter; the right list keeps items in the order they were
			// moved, and that order becomes the order of the selected columns.
			AddHeaders(leftListView, true, true);			
			AddHeaders(xListView, false, true);	
		}

		/// <summary>
		/// enableNDs chooses between variables that have a matching detect column and the full
		/// variable list. Items are appended without clearing, so a second call shows every
		/// variable twice.
		/// </summary>
		public void LoadData(IDataCache dataCache) {
			if (enableNDs)
				AddItemsToLeftListView(dataCache.GetVariablesWithMatchingDetects());
			else
				AddItemsToLeftListView(dataCache.GetVariableArrayForListView());
			
			AddItemsToGroupComboBox(dataCache.GetPossibleGroupVariableArray());
			this.dataCache = dataCache;
			// Preselecting the first row lets >> work at once without a click; the guard avoids
			// indexing an empty list.
			if (leftListView.Items.Count > 0)
				leftListView.Items[0].Selected = true;
		}

		/// <summary>
		/// Returns the user selected data as a domain model.
		/// </summary>
		/// <returns>The user selected data or null if the cancel button is clicked</returns>
		public ISelectedData GetSelectedData() {
			// Stays null until OK passes CheckRules.
			return this.selectedData;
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
			this.lblVariables = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.xListView = new System.Windows.Forms.ListView();
			this.btnLeft = new System.Windows.Forms.Button();
			this.btnRight = new System.Windows.Forms.Button();
			this.leftListView = new System.Windows.Forms.ListView();
			this.lblSelectedVariables = new System.Windows.Forms.Label();
			this.btnOptions = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// comboBoxSelectedGroupVariable
			// 
			this.comboBoxSelectedGroupVariable.Location = new System.Drawing.Point(328, 312);
			this.comboBoxSelectedGroupVariable.Name = "comboBoxSelectedGroupVariable";
			this.comboBoxSelectedGroupVariable.Size = new System.Drawing.Size(121, 21);
			this.comboBoxSelectedGroupVariable.TabIndex = 25;
			this.comboBoxSelectedGroupVariable.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxSelectedGroupVariable_KeyPress);
			// 
			// lblGroupByVar
			// 
			this.lblGroupByVar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblGroupByVar.Location = new System.Drawing.Point(326, 280);
			this.lblGroupByVar.Name = "lblGroupByVar";
			this.lblGroupByVar.Size = new System.Drawing.Size(144, 24);
			this.lblGroupByVar.TabIndex = 21;
			this.lblGroupByVar.Text = "Group by Variable";
			// 
			// lblVariables
			// 
			this.lblVariables.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblVariables.Location = new System.Drawing.Point(14, 9);
			this.lblVariables.Name = "lblVariables";
			this.lblVariables.Size = new System.Drawing.Size(104, 16);
			this.lblVariables.TabIndex = 20;
			this.lblVariables.Text = "Variables";
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(424, 392);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 18;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(328, 392);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 17;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// xListView
			// 
			this.xListView.Location = new System.Drawing.Point(326, 33);
			this.xListView.Name = "xListView";
			this.xListView.Size = new System.Drawing.Size(224, 231);
			this.xListView.TabIndex = 16;
			this.xListView.DoubleClick += new System.EventHandler(this.xListView_DoubleClick);
			// 
			// btnLeft
			// 
			this.btnLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnLeft.Location = new System.Drawing.Point(254, 121);
			this.btnLeft.Name = "btnLeft";
			this.btnLeft.Size = new System.Drawing.Size(56, 23);
			this.btnLeft.TabIndex = 15;
			this.btnLeft.Text = "<<";
			this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
			// 
			// btnRight
			// 
			this.btnRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnRight.Location = new System.Drawing.Point(254, 73);
			this.btnRight.Name = "btnRight";
			this.btnRight.Size = new System.Drawing.Size(56, 23);
			this.btnRight.TabIndex = 14;
			this.btnRight.Text = ">>";
			this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
			// 
			// leftListView
			// 
			this.leftListView.Location = new System.Drawing.Point(14, 33);
			this.leftListView.Name = "leftListView";
			this.leftListView.Size = new System.Drawing.Size(224, 391);
			this.leftListView.TabIndex = 13;
			this.leftListView.DoubleClick += new System.EventHandler(this.leftListView_DoubleClick);
			// 
			// lblSelectedVariables
			// 
			this.lblSelectedVariables.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSelectedVariables.Location = new System.Drawing.Point(326, 9);
			this.lblSelectedVariables.Name = "lblSelectedVariables";
			this.lblSelectedVariables.Size = new System.Drawing.Size(104, 16);
			this.lblSelectedVariables.TabIndex = 19;
			this.lblSelectedVariables.Text = "Selected";
			// 
			// btnOptions
			// 
			this.btnOptions.Location = new System.Drawing.Point(328, 352);
			this.btnOptions.Name = "btnOptions";
			this.btnOptions.TabIndex = 24;
			this.btnOptions.Text = "Options";
			this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
			// 
			// VariableSelectionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(562, 440);
			this.ControlBox = false;
			this.Controls.Add(this.btnOptions);
			this.Controls.Add(this.comboBoxSelectedGroupVariable);
			this.Controls.Add(this.lblGroupByVar);
			this.Controls.Add(this.lblVariables);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.xListView);
			this.Controls.Add(this.btnLeft);
			this.Controls.Add(this.btnRight);
			this.Controls.Add(this.leftListView);
			this.Controls.Add(this.lblSelectedVariables);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VariableSelectionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "VariableSelectionForm";
			this.ResumeLayout(false);
		}
		#endregion

		//---------------------------------------
		// A helper method to add column headers
		// to the two list views.
		//---------------------------------------

		private void AddHeaders(ListView listView, bool autoSort, bool addVarCount)
		{

			// With HideSelection false, the highlighted rows stay visible while focus moves to the
			// arrow buttons.
			listView.HideSelection = false;
			listView.View = View.Details;
			listView.GridLines = false;
			listView.FullRowSelect = true;
			if (autoSort)
			{
				// The sorter gets 2 - 1 = 1, the position of the ID column added below, after Name
				// at 0.
				int columnClicked = 2;
				listView.ListViewItemSorter = new CompareListViewItems(columnClicked - 1, false);
			}

			ColumnHeader column = new ColumnHeader();
			column.Text = "Name";
			column.Width = 95;
			listView.Columns.Add(column);

			column = new ColumnHeader();
			column.Text = "ID";
			column.Width = 70;
			listView.Columns.Add(column);

			// This column shows the third field that AddItemsToLeftListView adds, variableSize.
			if ( addVarCount )
			{
				column = new ColumnHeader();
				column.Text = "Count";
				column.Width = 55;
				listView.Columns.Add(column);
			}
		}
		//-[AddHeaders]---------------------------

		private void AddItemsToLeftListView(Variable[] variableArray)
		{

			// Each row shows the name, then colIndex under ID, then variableSize under Count.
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

		/// <summary>
		/// The combo box stores the Variable objects themselves, so SelectedItem can be cast
		/// straight back to Variable in CheckRules and btnOK_Click.
		/// </summary>
		private void AddItemsToGroupComboBox(Variable[] variableArray)
		{
			for (int i = 0; i < variableArray.Length; i++)
			{
				comboBoxSelectedGroupVariable.Items.Add(variableArray[i]);
			}
		}

		/// <summary>
		/// This methods returns an array of selected column indices in the right
		/// list view
		/// </summary>
		/// 
		/// <returns>An array of selected column indices.</returns>
		/// 
		private int[] GetXSelectedColumnIndices() 
		{
			// Indices follow the right list's display order. btnOK_Click calls this only after
			// CheckRules has required at least one item.
			int[] columns = new int[xListView.Items.Count];
			int i = 0;
			foreach (ListViewItem item in xListView.Items) 
			{
				columns[i++] = ((Variable)item.Tag).colIndex;
			}

			return columns;
		}

		//-------------------------------------------------------
		// Rules
		// 1. size(x_1) = size(x_2) == ... = size(x_m)
		// 2. group is possible size(x_1) = size(group)
		//-------------------------------------------------------
		private bool CheckRules()
		{
			// Both lists being empty means LoadData supplied no variables at all.
			if (leftListView.Items.Count == 0 && xListView.Items.Count == 0)
			{
				errorMessage = "Unable to associate a data column with a detection column";
				return false;
			}

			if (xListView.Items.Count == 0)
			{
				errorMessage = "Rule: At least one variable must be selected.";
				return false;
			}
				
			
			// The size rules apply only when a group is chosen; without one, variables of any
			// sizes pass. For example, sizes 10, 10 and 12 with a group fail at the pair 10/12.
			if (comboBoxSelectedGroupVariable.SelectedIndex != -1)
			{
				// Comparing neighbours is enough, because equal adjacent pairs make all sizes
				// equal. A single selected variable runs no iterations.
				for (int i = 0; i < xListView.Items.Count - 1; i++)
				{
					Variable var1 = (Variable)xListView.Items[i].Tag;
					Variable var2 = (Variable)xListView.Items[i+1].Tag;
					if (var1.variableSize != var2.variableSize)
					{
						errorMessage = "Rule: When a group variable is selected size(var1) = size(var2) =...= size(var_n). \n" +
							"But size('" + var1.variableName + "') != size('" + var2.variableName + "')";
						return false;
					}
				}
				// Check Rule 2:
				Variable firstX = (Variable)xListView.Items[0].Tag;
				// Since every selected variable has the same size by now, comparing the first one
				// to the group checks them all; sizes 10 and a group of 10 pass, and a group of 8
				// fails.
				Variable group = (Variable)comboBoxSelectedGroupVariable.SelectedItem;
				if (firstX.variableSize != group.variableSize)
				{
					errorMessage = "Rule: When a group variable is selected size(group) = size(var1) or size(var_n).\n"
						+ "But variable size('" + firstX.variableName + "') != group size('" + group.variableName + "')";
					return false;

				}
			}

			return true;
		}

		/// <summary>
		/// Removes each selected row from the left list and adds a clone of it to the right list.
		/// </summary>
		private void btnRight_Click(object sender, System.EventArgs e) {

			ListView.SelectedListViewItemCollection selectedItems = leftListView.SelectedItems;

			// With nothing selected the click does nothing.
			if (selectedItems.Count == 0)
				return;

			foreach(ListViewItem item in selectedItems) {
				leftListView.Items.Remove(item);
				xListView.Items.Add((ListViewItem) item.Clone());
			}
		}


		private void btnLeft_Click(object sender, System.EventArgs e) {

			ListView.SelectedListViewItemCollection selectedItems = xListView.SelectedItems;

			if (selectedItems.Count == 0)
				return;

			foreach(ListViewItem item in selectedItems) {
				xListView.Items.Remove(item);
				leftListView.Items.Add((ListViewItem) item.Clone());
			}
		}

		/// <summary>
		/// On a failed rule the message box appears and the dialog stays open for another try.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			bool validSelection = CheckRules();
			if (!validSelection)
			{
				MessageBox.Show(errorMessage, productName);
				return;
			}

			Variable group = (Variable) comboBoxSelectedGroupVariable.SelectedItem;
			// -1 stands for no group variable chosen.
			int groupColumn = ( group == null ) ? -1 : group.colIndex;
			int[] xyColumns = this.GetXSelectedColumnIndices();
			// This needs the dataCache stored by LoadData.
			int[] xyDetectColumns = this.dataCache.GetMatchingDetectColumnIndices(xyColumns);
			
			this.selectedData =
				new SelectedData(xyColumns, xyDetectColumns, groupColumn, null);

			// A result rather than Close keeps the form alive so the caller can still read
			// GetSelectedData. Cancel also ends it but never sets selectedData.
			this.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Double-clicking a row moves the selected rows exactly as &gt;&gt; does.
		/// </summary>
		private void leftListView_DoubleClick(object sender, System.EventArgs e)
		{
			this.btnRight_Click(sender, e);
		}

		/// <summary>
		/// Double-clicking a row moves the selected rows back exactly as &lt;&lt; does.
		/// </summary>
		private void xListView_DoubleClick(object sender, System.EventArgs e)
		{
			this.btnLeft_Click(sender, e);
		}

		/// <summary>
		/// Opens the options GUI for this form's guiType; the constructor hides this button in
		/// STANDALONE mode.
		/// </summary>
		private void btnOptions_Click(object sender, System.EventArgs e)
		{
			GUIGenerator guiGenerator = GUIGenerator.CreateInstance();
			guiGenerator.CreateGUI(guiType);
		}

		private void comboBoxSelectedGroupVariable_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Just capture the event and set the handled property to true
			// and the user cannot type anything into the combo box.
			e.Handled = true;
		}




	}

	

}
