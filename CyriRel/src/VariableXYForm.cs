#region Using directives

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System;
using ScoutLib;

#endregion

namespace CyriRel
{
	/// <summary>
	/// Summary description for VariableForm.
	/// </summary>
	public class VariableXYForm : System.Windows.Forms.Form
	{
		#region VariableXYForm: static variables
		#endregion

		#region VariableXYForm: fields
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
        private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ErrorProvider errorProvider2;
		private System.ComponentModel.Container components = null;
		private GUITYPE	guiType = GUITYPE.NONE;
		private IDataCache dataCache = null;
		private string productName = "";
		private ISelectedData selectedData = null;
		#endregion

		#region VariableXYForm: public functions
		/// <summary>
		/// The guiType given here is the one the Options button later hands to CreateGUI; NONE
		/// hides that button.
		/// </summary>
		public VariableXYForm(string productName,GUITYPE guiType)
		{
			// Required designer variable.
			InitializeComponent();

			// Set the name of the product, used for whiteboard references
			this.productName = productName;

			// Set title of form
			this.Text = "Select Trend Event Variables";

			// Save type of requesting GUI
			this.guiType = guiType ;

			// If this is a none, hide the options button
			if (guiType == GUITYPE.NONE )
				btnOptions.Visible = false ;

			// add headers to list views
			AddHeaders( leftListView, true, true );
			// The Y and X lists get no sorter, so items keep the order they were moved in.
			AddHeaders( yListView, false, true );
			AddHeaders( xListView, false, true );
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region VariableXYForm: private functions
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
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider();
            this.SuspendLayout();
            // 
            // comboBoxSelectedGroupVariable
            // 
            this.comboBoxSelectedGroupVariable.Location = new System.Drawing.Point(336, 248);
            this.comboBoxSelectedGroupVariable.Name = "comboBoxSelectedGroupVariable";
            this.comboBoxSelectedGroupVariable.Size = new System.Drawing.Size(224, 21);
            this.comboBoxSelectedGroupVariable.TabIndex = 88;
            // 
            // lblGroupByVar
            // 
            this.lblGroupByVar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroupByVar.Location = new System.Drawing.Point(344, 216);
            this.lblGroupByVar.Name = "lblGroupByVar";
            this.lblGroupByVar.Size = new System.Drawing.Size(216, 24);
            this.lblGroupByVar.TabIndex = 87;
            this.lblGroupByVar.Text = "Group Variable (Optional)";
            this.lblGroupByVar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // xListView
            // 
            this.xListView.Location = new System.Drawing.Point(336, 144);
            this.xListView.MultiSelect = false;
            this.xListView.Name = "xListView";
            this.xListView.Size = new System.Drawing.Size(224, 48);
            this.xListView.TabIndex = 85;
            // 
            // btnDeselectXAxis
            // 
            this.btnDeselectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeselectXAxis.Location = new System.Drawing.Point(256, 168);
            this.btnDeselectXAxis.Name = "btnDeselectXAxis";
            this.btnDeselectXAxis.Size = new System.Drawing.Size(64, 23);
            this.btnDeselectXAxis.TabIndex = 83;
            this.btnDeselectXAxis.Text = "<<";
            this.btnDeselectXAxis.Click += new System.EventHandler(this.btnDeselectXAxis_Click);
            // 
            // btnSelectXAxis
            // 
            this.btnSelectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectXAxis.Location = new System.Drawing.Point(256, 128);
            this.btnSelectXAxis.Name = "btnSelectXAxis";
            this.btnSelectXAxis.Size = new System.Drawing.Size(64, 23);
            this.btnSelectXAxis.TabIndex = 86;
            this.btnSelectXAxis.Text = ">>";
            this.btnSelectXAxis.Click += new System.EventHandler(this.btnSelectXAxis_Click);
            // 
            // lblSelectXAxis
            // 
            this.lblSelectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectXAxis.Location = new System.Drawing.Point(336, 120);
            this.lblSelectXAxis.Name = "lblSelectXAxis";
            this.lblSelectXAxis.Size = new System.Drawing.Size(224, 16);
            this.lblSelectXAxis.TabIndex = 84;
            this.lblSelectXAxis.Text = "Select Values/Measured Data Variable";
            this.lblSelectXAxis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOptions
            // 
            this.btnOptions.Location = new System.Drawing.Point(256, 248);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(64, 23);
            this.btnOptions.TabIndex = 82;
            this.btnOptions.Text = "Options";
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // lblVariables
            // 
            this.lblVariables.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVariables.Location = new System.Drawing.Point(16, 16);
            this.lblVariables.Name = "lblVariables";
            this.lblVariables.Size = new System.Drawing.Size(216, 16);
            this.lblVariables.TabIndex = 81;
            this.lblVariables.Text = "Variables";
            this.lblVariables.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(472, 296);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 79;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(352, 296);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 78;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // yListView
            // 
            this.yListView.Location = new System.Drawing.Point(336, 48);
            this.yListView.MultiSelect = false;
            this.yListView.Name = "yListView";
            this.yListView.Size = new System.Drawing.Size(224, 48);
            this.yListView.TabIndex = 77;
            // 
            // btnDeselectYAxis
            // 
            this.btnDeselectYAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeselectYAxis.Location = new System.Drawing.Point(256, 80);
            this.btnDeselectYAxis.Name = "btnDeselectYAxis";
            this.btnDeselectYAxis.Size = new System.Drawing.Size(64, 23);
            this.btnDeselectYAxis.TabIndex = 76;
            this.btnDeselectYAxis.Text = "<<";
            this.btnDeselectYAxis.Click += new System.EventHandler(this.btnDeselectYAxis_Click);
            // 
            // btnSelectYAxis
            // 
            this.btnSelectYAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectYAxis.Location = new System.Drawing.Point(256, 40);
            this.btnSelectYAxis.Name = "btnSelectYAxis";
            this.btnSelectYAxis.Size = new System.Drawing.Size(64, 23);
            this.btnSelectYAxis.TabIndex = 75;
            this.btnSelectYAxis.Text = ">>";
            this.btnSelectYAxis.Click += new System.EventHandler(this.btnSelectYAxis_Click);
            // 
            // leftListView
            // 
            this.leftListView.Location = new System.Drawing.Point(16, 40);
            this.leftListView.MultiSelect = false;
            this.leftListView.Name = "leftListView";
            this.leftListView.Size = new System.Drawing.Size(224, 280);
            this.leftListView.TabIndex = 74;
            // 
            // llblSelectYAxisVariable
            // 
            this.llblSelectYAxisVariable.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llblSelectYAxisVariable.Location = new System.Drawing.Point(336, 16);
            this.llblSelectYAxisVariable.Name = "llblSelectYAxisVariable";
            this.llblSelectYAxisVariable.Size = new System.Drawing.Size(224, 16);
            this.llblSelectYAxisVariable.TabIndex = 80;
            this.llblSelectYAxisVariable.Text = "Select Event/Time Variable";
            this.llblSelectYAxisVariable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            // 
            // VariableTrendTestXYForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(576, 334);
            this.ControlBox = false;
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
            this.Name = "VariableTrendTestXYForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Trend Variables";
            this.ResumeLayout(false);

		}
		#endregion

		public void LoadData(IDataCache dataCache)
		{
			// The cache must not be null, because it is read straight away for the variable and
			// group lists.
			this.dataCache = dataCache;

			// Load the variables
			AddItemsToLeftListView(dataCache.GetVariableArrayForListView()) ;

			// Now, load the group selections
			AddItemsToGroupComboBox(dataCache.GetPossibleGroupVariableArray() ) ;

			// Select one finally
			if (leftListView.Items.Count > 0)
				leftListView.Items[0].Selected =true;
		}

		public ISelectedData GetSelectedData()
		{
			// Stays null until OK passes both checks, so a cancelled dialog hands back null.
			return selectedData;
		}

		private void AddHeader(ListView listView)
		{
			listView.HideSelection = false;
			listView.View = View.List;
			listView.GridLines = false;
			listView.FullRowSelect = true;

			ColumnHeader columnHeader;

			// add columns! create column header object
			columnHeader = new ColumnHeader();
			columnHeader.Text = "Filename";
			columnHeader.Width = 220;
			listView.Columns.Add(columnHeader);
		}

		private void AddHeaders(ListView listView, bool autoSort , bool addVarCount )
		{
			listView.HideSelection = false;
			listView.View = View.Details;
			listView.GridLines = false;
			listView.FullRowSelect = true;
			if ( autoSort )
			{
				// 1 + 1 = 2, and 2 - 1 = 1 is passed on, the position of the "ID" column counting
				// the "Name" column as 0.
				int autoSortColumnIndex = 1 + 1 ; // since the list view start at col 1 , need to add 1 , their count convention is 1 based
				 
				// now set the instance of the sorter class which does our compare - pass in the 
				//colum index and the ascending or desc order flag
				listView.ListViewItemSorter = new CompareListViewItems( autoSortColumnIndex - 1, false );
			}
			ColumnHeader columnHeader;

			// add columns! create column header object
			columnHeader = new ColumnHeader();
			columnHeader.Text = "Name";
			columnHeader.Width = 125;
			listView.Columns.Add(columnHeader);

			// next column (ID)
			columnHeader = new ColumnHeader();
			columnHeader.Text = "ID";
			columnHeader.Width = 40;
			listView.Columns.Add(columnHeader);

			if ( addVarCount  )
			{
				// next column (Count)
				columnHeader = new ColumnHeader();
				columnHeader.Text = "Count";
				columnHeader.Width = 55;
				listView.Columns.Add(columnHeader);
			}
		}

		private void AddItemsToGroupComboBox(Variable[] variableArray)
		{
			for ( int i = 0 ; i < variableArray.Length ; i++ )
			{
				// add the variable to the combo box
				comboBoxSelectedGroupVariable.Items.Add( variableArray[i] );
			}		
		}

		private void AddItemsToLeftListView(Variable[] variableArray)
		{
			for ( int i = 0 ; i < variableArray.Length ; i++ )
			{
				ListViewItem lvi = new ListViewItem();
				lvi.Text = variableArray[i].variableName;
				// Sub-items must follow the column order set in AddHeaders: Name, then ID, then
				// Count.
				lvi.SubItems.Add(variableArray[i].colIndex.ToString());
				lvi.SubItems.Add(variableArray[i].variableSize.ToString());
				// The Tag travels with each clone between lists, and the column indexes handed
				// back are read from it.
				lvi.Tag = variableArray[i] ; // attach this data to right click events
				leftListView.Items.Add(lvi);
			}		
		}

		/// <summary>
		/// Returns the column index of the first item in the Y list. The list must not be empty, or
		/// reading variableIndex[0] throws; btnOK_Click checks the count before calling.
		/// </summary>
		public int GetSelectedYColumnIndex()
		{
			int [] variableIndex = new int[yListView.Items.Count];
			int i = 0;
			// all values, fill it in
			foreach( ListViewItem lvi in yListView.Items)
			{
				// Relies on every item's Tag being a Variable, as set when the left list was
				// filled.
				variableIndex[i++] = ((Variable)(lvi.Tag)).colIndex;
			}

			return variableIndex[0];
		}
		/// <summary>
		/// Same rule as for Y: the X list must hold at least one item before this is called.
		/// </summary>
		private int GetXSelectedColumnIndex()
		{
			int [] variableIndex = new int[xListView.Items.Count];
			int i = 0;
			// all values, fill it in
			foreach( ListViewItem lvi in xListView.Items)
			{
				variableIndex[i++] = ((Variable)(lvi.Tag)).colIndex;
			}

			return  variableIndex[0];
		}
		#endregion

		#region VariableXYForm: event handlers
		/// <summary>
		/// Keeps at most one X variable. Any current one goes back to the left list first, then the
		/// selected left item moves over.
		/// </summary>
		private void btnSelectXAxis_Click(object sender, System.EventArgs e)
		{
			// First, only one X item is allowed, so move any existing one back
			if ( xListView.Items.Count > 0 )
			{
				foreach ( ListViewItem lvi in xListView.Items)
				{
					// remove it from X
					xListView.Items.Remove(lvi);
		
					// add it back to the list of variables
					leftListView.Items.Add((ListViewItem)lvi.Clone());
				}
			}
			
			// Move any selected items from the left list box
			ListView.SelectedListViewItemCollection items = leftListView.SelectedItems;
			// The X error icon is cleared only when a variable is actually moved in.
			if (items.Count > 0)
			{
				// remove the error icon
				errorProvider2.SetError(xListView,"");

				//  for every selected item in the left list box
				foreach ( ListViewItem lvi in items)
				{
					// remove it from left
					leftListView.Items.Remove(lvi);
		
					// add it to right
					xListView.Items.Add((ListViewItem)lvi.Clone());
				}
			}
		}

		private void btnDeselectXAxis_Click(object sender, System.EventArgs e)
		{
			// If nothing to remove, just return
			if ( xListView.Items.Count == 0 )
				return ;

			//  for every item in the right list box
			foreach ( ListViewItem lvi in xListView.Items)
			{
				// remove it from right
				xListView.Items.Remove(lvi);
	
				// add it back to left
				leftListView.Items.Add((ListViewItem)lvi.Clone());
			}
		}

		/// <summary>
		/// Keeps at most one Y variable, in the same way as the X list.
		/// </summary>
		private void btnSelectYAxis_Click(object sender, System.EventArgs e)
		{
			// First, only one Y item is allowed, so move any existing one back
			if ( yListView.Items.Count > 0 )
			{
				foreach ( ListViewItem lvi in yListView.Items)
				{
					// remove it from Y
					yListView.Items.Remove(lvi);
		
					// add it back to the list of variables
					leftListView.Items.Add((ListViewItem)lvi.Clone());
				}
			}

			// Move any selected items from the left list box
			ListView.SelectedListViewItemCollection items = leftListView.SelectedItems;
			// The Y error icon is cleared only when a variable is actually moved in.
			if (items.Count > 0)
			{
				// remove the error icon
				errorProvider1.SetError(yListView,"");

				//  for every selected item in the left list box
				foreach ( ListViewItem lvi in items)
				{
					// remove it from left
					leftListView.Items.Remove(lvi);
		
					// add it to right
					yListView.Items.Add((ListViewItem)lvi.Clone());
				}
			}
		}

		private void btnDeselectYAxis_Click(object sender, System.EventArgs e)
		{
			// If nothing to remove, just return
			if ( yListView.Items.Count == 0 )
				return ;

			//  for every item in the right list box
			foreach ( ListViewItem lvi in yListView.Items)
			{
				// remove it from right
				yListView.Items.Remove(lvi);
	
				// add it back to left
				leftListView.Items.Add((ListViewItem)lvi.Clone());
			}
		}

		private void btnOptions_Click(object sender, System.EventArgs e)
		{
			GUIGenerator theInstance = GUIGenerator.CreateInstance();
			theInstance.CreateGUI(this.guiType);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Just close the form
			this.Close();
		}

		/// <summary>
		/// The form is only hidden, not closed, after a good pick, and it stays open while either
		/// list is empty.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Check to see whether the columns are completely selected.
			// If not, set an error icon on the list that is missing a selection.
			bool bolError = false;

			// make sure there is a selection , if none, then flag an error and set the error icon			
			if (yListView.Items.Count == 0)
			{
				// errorProvider1 belongs to the Y list and errorProvider2 to the X list. Both
				// checks run, so both icons can show at once.
				bolError = true;
				errorProvider1.SetError(yListView,"You must select a Y Axis variable!") ;
			}

			// make sure there is a selection , if none, then flag an error and set the error icon			
			if ( xListView.Items.Count == 0)
			{
				bolError = true ;
				errorProvider2.SetError(xListView,"You must select a X Axis variable!" );
			}

			// if nothing wrong - take good stuff
			if ( ! bolError )
			{
				// and get the selected Y column
				int index2 = this.GetSelectedYColumnIndex();

				// get the optional group variable
				Variable variable1 =  (Variable) this.comboBoxSelectedGroupVariable.SelectedItem;
				// The group variable is optional; -1 is handed on as the group index when nothing
				// is picked in the combo box.
				int index1 = variable1 == null ? -1:variable1.colIndex ;

				// next get selected X
				int index3 = this.GetXSelectedColumnIndex();
												
				// create a 3 index selection thing now
				this.selectedData = new SelectedData( index3 /* x */, index2 /* y */, index1 /* group */);
		
				// we can close this guy now
				this.DialogResult = DialogResult.OK;
			}
		}
		#endregion
	}
}
