/*
 * A dialog for choosing one dependent and one independent variable from a list of variables, plus
 * an optional group variable, and returning their column indexes. The constructor sets up the
 * columns of the three list views, and LoadData must then fill the left list and the group combo
 * box from an IDataCache. The ">>" and "<<" buttons move items between the left list and the
 * dependent (y) and independent (x) lists. OK checks that both lists hold an item, then stores a
 * SelectedData that GetSelectedData hands back to the caller.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace CyriRel
{
	/// <summary>
	/// Summary description for VariableRegressionForm.
	/// </summary>
	public class VariableRegressionForm : System.Windows.Forms.Form
	{
		private ComboBox comboBoxSelectedGroupVariable;
		private Label lblGroupByVar;
		private ListView xListView;
		private Button btnDeselectXAxis;
		private Button btnSelectXAxis;
		private Label lblSelectXAxis;
		private Button btnOptions;
		private Label lblVariables;
		private Button btnCancel;
		private Button btnOK;
		private ListView yListView;
		private Button btnDeselectYAxis;
		private Button btnSelectYAxis;
		private ListView leftListView;
		private System.Windows.Forms.Label llblSelectYAxisVariable;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ErrorProvider errorProvider2;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// NONE hides the Options button; any other value is passed to GUIGenerator when Options is
		/// clicked.
		/// </summary>
		private GUITYPE guiType = GUITYPE.NONE;
		private IDataCache dataCache = null;
		private string productName = "";
        /// <summary>
        /// Stays null until OK passes validation, so a caller that gets null from GetSelectedData
        /// knows no valid choice was made.
        /// </summary>
        private ISelectedData selectedData = null;
        private bool enableNDs = true;

		public VariableRegressionForm(string productName, string windowTitle, GUITYPE guiType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.productName = productName;
			this.Text = windowTitle;
			this.guiType = guiType;

			if(guiType == GUITYPE.NONE)
			{
				btnOptions.Visible = false;
			}

			// Only the source list gets a sorter; all three lists get the same Name, ID and Count
			// columns, so items can move between them unchanged.
			AddHeaders(this.leftListView, true, true);
			AddHeaders(this.yListView, false, true);
			AddHeaders(this.xListView, false, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
            this.comboBoxSelectedGroupVariable.TabIndex = 73;
            // 
            // lblGroupByVar
            // 
            this.lblGroupByVar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroupByVar.Location = new System.Drawing.Point(336, 216);
            this.lblGroupByVar.Name = "lblGroupByVar";
            this.lblGroupByVar.Size = new System.Drawing.Size(224, 24);
            this.lblGroupByVar.TabIndex = 72;
            this.lblGroupByVar.Text = "Group Variable (Optional)";
            this.lblGroupByVar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // xListView
            // 
            this.xListView.Location = new System.Drawing.Point(336, 144);
            this.xListView.MultiSelect = false;
            this.xListView.Name = "xListView";
            this.xListView.Size = new System.Drawing.Size(224, 48);
            this.xListView.TabIndex = 70;
            // 
            // btnDeselectXAxis
            // 
            this.btnDeselectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeselectXAxis.Location = new System.Drawing.Point(256, 168);
            this.btnDeselectXAxis.Name = "btnDeselectXAxis";
            this.btnDeselectXAxis.Size = new System.Drawing.Size(64, 23);
            this.btnDeselectXAxis.TabIndex = 68;
            this.btnDeselectXAxis.Text = "<<";
            this.btnDeselectXAxis.Click += new System.EventHandler(this.btnDeselectXAxis_Click);
            // 
            // btnSelectXAxis
            // 
            this.btnSelectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectXAxis.Location = new System.Drawing.Point(256, 128);
            this.btnSelectXAxis.Name = "btnSelectXAxis";
            this.btnSelectXAxis.Size = new System.Drawing.Size(64, 23);
            this.btnSelectXAxis.TabIndex = 71;
            this.btnSelectXAxis.Text = ">>";
            this.btnSelectXAxis.Click += new System.EventHandler(this.btnSelectXAxis_Click);
            // 
            // lblSelectXAxis
            // 
            this.lblSelectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectXAxis.Location = new System.Drawing.Point(336, 120);
            this.lblSelectXAxis.Name = "lblSelectXAxis";
            this.lblSelectXAxis.Size = new System.Drawing.Size(224, 16);
            this.lblSelectXAxis.TabIndex = 69;
            this.lblSelectXAxis.Text = " Independent Variable";
            this.lblSelectXAxis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnOptions
            // 
            this.btnOptions.Location = new System.Drawing.Point(256, 248);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(64, 23);
            this.btnOptions.TabIndex = 67;
            this.btnOptions.Text = "Options";
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // lblVariables
            // 
            this.lblVariables.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVariables.Location = new System.Drawing.Point(16, 16);
            this.lblVariables.Name = "lblVariables";
            this.lblVariables.Size = new System.Drawing.Size(216, 16);
            this.lblVariables.TabIndex = 66;
            this.lblVariables.Text = "Variables";
            this.lblVariables.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(472, 296);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 64;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(352, 296);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 63;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // yListView
            // 
            this.yListView.Location = new System.Drawing.Point(336, 48);
            this.yListView.MultiSelect = false;
            this.yListView.Name = "yListView";
            this.yListView.Size = new System.Drawing.Size(224, 48);
            this.yListView.TabIndex = 62;
            // 
            // btnDeselectYAxis
            // 
            this.btnDeselectYAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeselectYAxis.Location = new System.Drawing.Point(256, 80);
            this.btnDeselectYAxis.Name = "btnDeselectYAxis";
            this.btnDeselectYAxis.Size = new System.Drawing.Size(64, 23);
            this.btnDeselectYAxis.TabIndex = 61;
            this.btnDeselectYAxis.Text = "<<";
            this.btnDeselectYAxis.Click += new System.EventHandler(this.btnDeselectYAxis_Click);
            // 
            // btnSelectYAxis
            // 
            this.btnSelectYAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectYAxis.Location = new System.Drawing.Point(256, 40);
            this.btnSelectYAxis.Name = "btnSelectYAxis";
            this.btnSelectYAxis.Size = new System.Drawing.Size(64, 23);
            this.btnSelectYAxis.TabIndex = 60;
            this.btnSelectYAxis.Text = ">>";
            this.btnSelectYAxis.Click += new System.EventHandler(this.btnSelectYAxis_Click);
            // 
            // leftListView
            // 
            this.leftListView.Location = new System.Drawing.Point(16, 40);
            this.leftListView.MultiSelect = false;
            this.leftListView.Name = "leftListView";
            this.leftListView.Size = new System.Drawing.Size(224, 280);
            this.leftListView.TabIndex = 59;
            // 
            // llblSelectYAxisVariable
            // 
            this.llblSelectYAxisVariable.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llblSelectYAxisVariable.Location = new System.Drawing.Point(336, 16);
            this.llblSelectYAxisVariable.Name = "llblSelectYAxisVariable";
            this.llblSelectYAxisVariable.Size = new System.Drawing.Size(224, 16);
            this.llblSelectYAxisVariable.TabIndex = 65;
            this.llblSelectYAxisVariable.Text = "Dependent Variable";
            this.llblSelectYAxisVariable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            // 
            // Variable_Regression_Form
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(576, 350);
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
            this.Name = "Variable_Regression_Form";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Variable_Regression_Form";
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills the source list and the group combo box from the cache, and keeps the cache in a
		/// field. It must run before the user works with the form, or every list starts empty.
		/// </summary>
		public void LoadData(IDataCache dataCache)
		{
			this.dataCache = dataCache;

			AddItemsToLeftListView(dataCache.GetVariableArrayForListView());
			AddItemsToGroupComboBox(dataCache.GetPossibleGroupVariableArray());

			// highlight first item in listview
			if(this.leftListView.Items.Count > 0)
			{
				// Highlighting the first row lets ">>" move a variable at once without the user
				// first clicking one.
				this.leftListView.Items[0].Selected = true;
			}
		}

		public ISelectedData GetSelectedData()
		{
			return selectedData;
		}

		/// <summary>
		/// Sets up a list view with a single "Filename" column; the constructor uses AddHeaders
		/// instead.
		/// </summary>
		private void AddHeader(ListView listView)
		{
			listView.HideSelection = false;
			listView.View = System.Windows.Forms.View.List;
			listView.GridLines = false;
			listView.FullRowSelect = true;

			ColumnHeader columnHeader = new ColumnHeader();
			columnHeader.Text = "Filename";
			columnHeader.Width = 220;
			listView.Columns.Add( columnHeader );
		}

		/// <summary>
		/// The column order Name, ID, Count must match the subitems that AddItemsToLeftListView
		/// adds: name, colIndex, variableSize.
		/// </summary>
		private void AddHeaders(ListView listView, bool autoSort, bool addVarCount)
		{
			listView.HideSelection = false;
			listView.View = System.Windows.Forms.View.Details;
			listView.GridLines = false;
			listView.FullRowSelect = true;

			if(autoSort)
			{
				// 2 - 1 gives 1, the zero-based index of the ID column, which is passed to the
				// sorter.
				int colIndex = 2;
				listView.ListViewItemSorter = new CompareListViewItems(colIndex - 1, false);
			}

			ColumnHeader columnHeader = new ColumnHeader();
			columnHeader.Text = "Name";
			columnHeader.Width = 125;
			listView.Columns.Add( columnHeader );

			columnHeader = new ColumnHeader();
			columnHeader.Text = "ID";
			columnHeader.Width = 40;
			listView.Columns.Add( columnHeader );

			if(addVarCount)
			{
				columnHeader = new ColumnHeader();
				columnHeader.Text = "Count";
				columnHeader.Width = 55;
				listView.Columns.Add( columnHeader );
			}
		}

		/// <summary>
		/// The combo box holds Variable objects themselves, because btnOK_Click casts SelectedItem
		/// back to Variable to read colIndex.
		/// </summary>
		private void AddItemsToGroupComboBox(Variable[] variableArray)
		{
			for(int row=0; row<variableArray.Length; row++)
			{
				comboBoxSelectedGroupVariable.Items.Add(variableArray[row]);
			}
		}

		private void AddItemsToLeftListView(Variable[] variableArray)
		{
			for(int row=0; row<variableArray.Length; row++)
			{
				ListViewItem listViewItem = new ListViewItem();

				listViewItem.Text = variableArray[row].variableName;
				listViewItem.SubItems.Add( variableArray[row].colIndex.ToString() );
				listViewItem.SubItems.Add( variableArray[row].variableSize.ToString() );
				// The column-index getters cast Tag back to Variable, so every item that reaches
				// the x or y list must carry one.
				listViewItem.Tag = variableArray[row];

				leftListView.Items.Add( listViewItem );
			}
		}

		/// <summary>
		/// Collects the colIndex of every item in the y list and returns the first one; for
		/// example, a single item whose Variable has colIndex 4 returns 4. An empty list makes the
		/// index [0] fail, so callers must first check the count, as btnOK_Click does.
		/// </summary>
		public int GetSelectedYColumnIndex()
		{
			int[] colToDisplay = new int[yListView.Items.Count];
			int count = 0;

			foreach(ListViewItem item in yListView.Items)
			{
				colToDisplay[count++] = ((Variable)(item.Tag)).colIndex;
			}
	
			return colToDisplay[0];
		}


		private int GetXSelectedColumnIndex()
		{
			int[] colToDisplay = new int[xListView.Items.Count];
			int count = 0;

			foreach(ListViewItem item in xListView.Items)
			{
				colToDisplay[count++] = ((Variable)(item.Tag)).colIndex;
			}
	
			return colToDisplay[0];
		}

		/// <summary>
		/// Sends any current independent variable back to the source list before moving the
		/// highlighted one, so the x list ends up with just the new choice.
		/// </summary>
		private void btnSelectXAxis_Click(object sender, System.EventArgs e)
		{
			if(xListView.Items.Count != 0)
			{
				foreach(ListViewItem xItem in xListView.Items)
				{
					xListView.Items.Remove(xItem);
					leftListView.Items.Add((ListViewItem)(xItem.Clone()));
				}
			}
			ListView.SelectedListViewItemCollection list = this.leftListView.SelectedItems;
			if(list.Count == 0)
			{			
				// With nothing highlighted, the old choice has already been returned, so the x
				// list stays empty.
				return;
			}
	
			// Clears the warning that OK may have set, now that a variable is being chosen.
			this.errorProvider2.SetError(xListView, "");

			foreach(ListViewItem selItem in list)
			{
				leftListView.Items.Remove(selItem);
				xListView.Items.Add((ListViewItem)(selItem.Clone()));
			}
		}

		/// <summary>
		/// Sends every item in the x list back to the source list; does nothing when the list is
		/// already empty.
		/// </summary>
		private void btnDeselectXAxis_Click(object sender, System.EventArgs e)
		{
			if(xListView.Items.Count == 0)
			{			
				return;
			}
				
			foreach(ListViewItem xItem in xListView.Items)
			{
				xListView.Items.Remove(xItem);
				leftListView.Items.Add((ListViewItem)(xItem.Clone()));
			}
		}

		/// <summary>
		/// Same steps as btnSelectXAxis_Click, but for the dependent list and errorProvider1.
		/// </summary>
		private void btnSelectYAxis_Click(object sender, System.EventArgs e)
		{
			if(yListView.Items.Count != 0)
			{
				foreach(ListViewItem yItem in yListView.Items)
				{
					yListView.Items.Remove(yItem);
					leftListView.Items.Add((ListViewItem)(yItem.Clone()));
				}
			}
			ListView.SelectedListViewItemCollection list = this.leftListView.SelectedItems;
			if(list.Count == 0)
			{			
				return;
			}

			this.errorProvider1.SetError(yListView, "");

			foreach(ListViewItem selItem in list)
			{
				leftListView.Items.Remove(selItem);
				yListView.Items.Add((ListViewItem)(selItem.Clone()));
			}
		}

		/// <summary>
		/// Sends every item in the y list back to the source list; does nothing when the list is
		/// already empty.
		/// </summary>
		private void btnDeselectYAxis_Click(object sender, System.EventArgs e)
		{
			if(yListView.Items.Count == 0)
			{			
				return;
			}
				
			foreach(ListViewItem yItem in yListView.Items)
			{
				yListView.Items.Remove(yItem);
				leftListView.Items.Add((ListViewItem)(yItem.Clone()));
			}
		}

		/// <summary>
		/// Builds a GUI for the guiType given to the constructor.
		/// </summary>
		private void btnOptions_Click(object sender, System.EventArgs e)
		{
			GUIGenerator guiGenerator = GUIGenerator.CreateInstance();
			guiGenerator.CreateGUI(this.guiType);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Closes without setting selectedData, so GetSelectedData still returns null.
			this.Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Both checks run before anything returns, so a missing dependent and a missing
			// independent variable are flagged together.
			bool errorOccurred = false;

			if(yListView.Items.Count == 0)
			{
				errorOccurred = true;
				this.errorProvider1.SetError(yListView, 
					"You must select a dependant variable!");
			}

			if(xListView.Items.Count == 0)
			{
				errorOccurred = true;
				this.errorProvider2.SetError(xListView, 
					"You must select an independant variable!");
			}
		
			// Only at this point are both lists known to be non-empty, which the column-index
			// getters need.
			if(!errorOccurred)
			{
				// not selected? use -1 = no group
				Variable abc = (Variable)comboBoxSelectedGroupVariable.SelectedItem;
				int colToDisplayGroup = abc == null ? -1 : abc.colIndex; 
				int xColToDisplay = GetXSelectedColumnIndex();
				int yColToDisplay = GetSelectedYColumnIndex();

				// The arguments go in the order x column, y column, then group column, which is -1
				// when no group is chosen.
				selectedData = new SelectedData(xColToDisplay, yColToDisplay, colToDisplayGroup);
				// The form ends with a result, not closed, so the caller can still read GetSelectedData
				// afterwards. Cancel never sets selectedData, so it stays null unless OK
				// succeeded.
				this.DialogResult = DialogResult.OK;
			}	
		}	
	}
}
