/*
 * A dialog for picking one event/time variable and one measured-value variable from a list of
 * variables, plus an optional group variable, and handing back their column indices. LoadData
 * fills the left list and the group combo box from the data cache. The >> and << buttons move
 * items between the left list and two one-slot target lists, and each item carries its Variable in
 * Tag. OK checks both target lists and marks any empty one with an error provider. When both hold
 * a variable, OK builds a SelectedData from the three column indices, which the caller then reads
 * through GetSelectedData.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// Summary description for VariableTrendTestXYForm.
	/// </summary>
	public class VariableTrendTestXYForm : System.Windows.Forms.Form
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
		/// <summary>
		/// errorProvider1 marks only yListView and errorProvider2 marks only xListView; each is
		/// cleared by its own &gt;&gt; button.
		/// </summary>
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ErrorProvider errorProvider2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Chosen by the caller; it decides whether Options is shown and is passed unchanged to
		/// GUIGenerator.CreateGUI.
		/// </summary>
		private GUITYPE guiType  = GUITYPE.NONE;

		private IDataCache		dataCache		= null;

		private string			productName		= "";
		private ISelectedData selectedData = null;

		/// <summary>
		/// InitializeComponent must run first, because it creates btnOptions and the three list
		/// views that the following lines touch.
		/// </summary>
		public VariableTrendTestXYForm(string productName, GUITYPE guiType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.productName = productName;
			// Replaces the "Trend Variables" title set by InitializeComponent.
			this.Text        = "Select Trend Event Variables";
			this.guiType     = guiType;
			// TRUMPTYPE1 hides the Options button, so btnOptions_Click cannot run for that type.
			if (this.guiType == GUITYPE.TRUMPTYPE1)
			{
				btnOptions.Visible = false;
			}

			// All three lists get the same Name, ID and Count columns, so an item moved between
			// them shows the same sub-items.
			AddHeaders(leftListView, true, true);
			AddHeaders(yListView, false, true);
			AddHeaders(xListView, false, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.comboBoxSelectedGroupVariable.TabIndex = 88;
			// 
			// lblGroupByVar
			// 
			this.lblGroupByVar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblGroupByVar.Location = new System.Drawing.Point(344, 216);
			this.lblGroupByVar.Name = "lblGroupByVar";
			this.lblGroupByVar.Size = new System.Drawing.Size(216, 24);
			this.lblGroupByVar.TabIndex = 87;
			this.lblGroupByVar.Text = "Group Variable (Optional)";
			this.lblGroupByVar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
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
			this.btnDeselectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDeselectXAxis.Location = new System.Drawing.Point(256, 168);
			this.btnDeselectXAxis.Name = "btnDeselectXAxis";
			this.btnDeselectXAxis.Size = new System.Drawing.Size(64, 23);
			this.btnDeselectXAxis.TabIndex = 83;
			this.btnDeselectXAxis.Text = "<<";
			this.btnDeselectXAxis.Click += new System.EventHandler(this.btnDeselectXAxis_Click);
			// 
			// btnSelectXAxis
			// 
			this.btnSelectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSelectXAxis.Location = new System.Drawing.Point(256, 128);
			this.btnSelectXAxis.Name = "btnSelectXAxis";
			this.btnSelectXAxis.Size = new System.Drawing.Size(64, 23);
			this.btnSelectXAxis.TabIndex = 86;
			this.btnSelectXAxis.Text = ">>";
			this.btnSelectXAxis.Click += new System.EventHandler(this.btnSelectXAxis_Click);
			// 
			// lblSelectXAxis
			// 
			this.lblSelectXAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSelectXAxis.Location = new System.Drawing.Point(336, 120);
			this.lblSelectXAxis.Name = "lblSelectXAxis";
			this.lblSelectXAxis.Size = new System.Drawing.Size(224, 16);
			this.lblSelectXAxis.TabIndex = 84;
			this.lblSelectXAxis.Text = "Select Values/Measured Data Variable";
			this.lblSelectXAxis.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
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
			this.lblVariables.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblVariables.Location = new System.Drawing.Point(16, 16);
			this.lblVariables.Name = "lblVariables";
			this.lblVariables.Size = new System.Drawing.Size(216, 16);
			this.lblVariables.TabIndex = 81;
			this.lblVariables.Text = "Variables";
			this.lblVariables.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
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
			this.btnDeselectYAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDeselectYAxis.Location = new System.Drawing.Point(256, 80);
			this.btnDeselectYAxis.Name = "btnDeselectYAxis";
			this.btnDeselectYAxis.Size = new System.Drawing.Size(64, 23);
			this.btnDeselectYAxis.TabIndex = 76;
			this.btnDeselectYAxis.Text = "<<";
			this.btnDeselectYAxis.Click += new System.EventHandler(this.btnDeselectYAxis_Click);
			// 
			// btnSelectYAxis
			// 
			this.btnSelectYAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			this.llblSelectYAxisVariable.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.llblSelectYAxisVariable.Location = new System.Drawing.Point(336, 16);
			this.llblSelectYAxisVariable.Name = "llblSelectYAxisVariable";
			this.llblSelectYAxisVariable.Size = new System.Drawing.Size(224, 16);
			this.llblSelectYAxisVariable.TabIndex = 80;
			this.llblSelectYAxisVariable.Text = "Select Event/Time Variable";
			this.llblSelectYAxisVariable.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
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
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Trend Variables";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Nothing is cleared first, so a second call appends every variable and group choice
		/// again, giving duplicates.
		/// </summary>
		public void	LoadData(IDataCache dataCache)
		{
			this.dataCache = dataCache;
			// dataCache must be non-null. Call this before the dialog is shown so the lists are
			// filled.
			AddItemsToLeftListView(dataCache.GetVariableArrayForListView());
			AddItemsToGroupComboBox(dataCache.GetPossibleGroupVariableArray());

			// Preselects the first variable so >> works without a click; an empty list is left
			// with no selection.
			if (leftListView.Items.Count > 0)
			{
				leftListView.Items[0].Selected = true;
			}
		}

		public ISelectedData GetSelectedData()
		{
			return 	selectedData;
		}

		private void	AddHeader(ListView listView)
		{
			listView.HideSelection = false;
			listView.View = View.Details;
			listView.GridLines = false; 
			listView.FullRowSelect = true;

			// Add header
			ColumnHeader ch1 = new ColumnHeader();
			ch1.Text = "Filename";
			ch1.Width = 220;
			listView.Columns.Add(ch1);
		}

		private void		AddHeaders(ListView listView, bool autoSort, bool addVarCount)
		{
			//For Trend, need to see the variable size
			
			listView.HideSelection = false;
			// List view shows only each item's text; the ID and Count sub-items appear only in
			// Details view.
			listView.View = View.List;
			listView.GridLines = false; 
			listView.FullRowSelect = true;

			if (autoSort)
			{
				// Add CompareListViewItems sorter -- The number passed is column number to be sorted by
				int sortedColumnIndex = 2;
				// 2 - 1 passes 1, which as a zero-based index is the ID column (Name 0, ID 1,
				// Count 2). Only the left list gets a sorter.
				listView.ListViewItemSorter = new CompareListViewItems(sortedColumnIndex - 1, false);
			}

			// Add header
			ColumnHeader ch1 = new ColumnHeader();
			ch1.Text = "Name";
			ch1.Width = 125;
			listView.Columns.Add(ch1);

			ColumnHeader ch2 = new ColumnHeader();
			ch2.Text = "ID";
			ch2.Width = 40;
			listView.Columns.Add(ch2);

			if ( addVarCount ) 
			{
				ColumnHeader ch3 = new ColumnHeader();
				ch3.Text = "Count";
				ch3.Width = 55;
				listView.Columns.Add(ch3);
			}
		}


		/// <summary>
		/// No DisplayMember is set, so the combo box shows each Variable through its ToString.
		/// </summary>
		private void AddItemsToGroupComboBox(Variable[] variableArray)
		{
			for (int i = 0; i < variableArray.Length; i++)
			{
				// Items are Variable objects; btnOK_Click casts SelectedItem back to Variable.
				comboBoxSelectedGroupVariable.Items.Add(variableArray[i]);
			}
		}


		private void AddItemsToLeftListView(Variable[] variableArray)
		{
			for (int i = 0; i < variableArray.Length; i++)
			{
				ListViewItem item1 = new ListViewItem();
				item1.Text = variableArray[i].variableName;
				// Sub-items must follow the header order Name, ID, Count.
				item1.SubItems.Add(variableArray[i].colIndex.ToString());
				item1.SubItems.Add(variableArray[i].variableSize.ToString());
				// The Variable in Tag is cast back later to read colIndex, so every moved item
				// must keep it.
				item1.Tag = variableArray[i];
				leftListView.Items.Add(item1);
			}
		}

		/// <summary>
		/// Precondition: yListView holds at least one item, or colIndices[0] throws. Only the first
		/// item's column index is returned.
		/// </summary>
		public int	GetSelectedYColumnIndex()
		{
			 int[] colIndices = new int[yListView.Items.Count];
			 int index = 0;
			 foreach (ListViewItem item in yListView.Items)
			 {
				 colIndices[index++] = ((Variable) item.Tag).colIndex;
			 }
			 return colIndices[0];
		}

		/// <summary>
		/// Precondition: xListView is not empty; btnOK_Click checks this before calling.
		/// </summary>
		private int	GetXSelectedColumnIndex()
		{
			int[] colIndices = new int[xListView.Items.Count];

			int index = 0;
			foreach (ListViewItem item in xListView.Items)
			{
				colIndices[index++] = ((Variable) item.Tag).colIndex;
			}
			return colIndices[0];
		}

		private void btnSelectXAxis_Click(object sender, System.EventArgs e)
		{
			// The measured-value list holds at most one variable: any earlier choice goes back to
			// the left list before the new one is moved across.
			if (xListView.Items.Count != 0)
			{
				foreach (ListViewItem item in xListView.Items) 
				{
					xListView.Items.Remove(item);
					// A clone, not the removed item itself, is added to the left list.
					ListViewItem yItem = (ListViewItem) item.Clone();
					leftListView.Items.Add(yItem);
				}
			}

			// leftListView has MultiSelect turned off, so this collection holds at most one item
			// and the measured-value list ends with at most one.
			ListView.SelectedListViewItemCollection items = leftListView.SelectedItems;
			// With nothing selected, any earlier choice has already gone back to the left list, so
			// the measured-value list is left empty. For example, if A is in the list and nothing
			// is selected on the left, A returns to the left and the list stays empty.
			if (items.Count == 0)
			{
				return;
			}

			// Clears any flag left by a failed OK, since a measured-value variable is now being
			// chosen.
			errorProvider2.SetError(xListView, "");

			foreach (ListViewItem item in items) 
			{
				leftListView.Items.Remove(item);
				ListViewItem xItem = (ListViewItem) item.Clone();
				xListView.Items.Add(xItem);
			}
		}

		/// <summary>
		/// Returns the measured-value variable to the left list. Any error flag on xListView is
		/// left as it is.
		/// </summary>
		private void btnDeselectXAxis_Click(object sender, System.EventArgs e)
		{
			if (xListView.Items.Count == 0)
			{
				return;
			}

			foreach (ListViewItem item in xListView.Items) 
			{
				xListView.Items.Remove(item);
				ListViewItem yItem = (ListViewItem) item.Clone();
				leftListView.Items.Add(yItem);
			}
		}

		private void btnSelectYAxis_Click(object sender, System.EventArgs e)
		{
			// Same one-slot rule as the measured-value list, for the event/time variable.
			if (yListView.Items.Count != 0)
			{
				foreach (ListViewItem item in yListView.Items) 
				{
					yListView.Items.Remove(item);
					ListViewItem yItem = (ListViewItem) item.Clone();
					leftListView.Items.Add(yItem);
				}
			}

			ListView.SelectedListViewItemCollection items = leftListView.SelectedItems;
			if (items.Count == 0)
			{
				return;
			}

			// Clears the flag left by a failed OK for the event/time list.
			errorProvider1.SetError(yListView, "");

			foreach (ListViewItem item in items) 
			{
				leftListView.Items.Remove(item);
				ListViewItem yItem = (ListViewItem) item.Clone();
				yListView.Items.Add(yItem);
			}
		}

		/// <summary>
		/// Returns the event/time variable to the left list. errorProvider1 is not touched.
		/// </summary>
		private void btnDeselectYAxis_Click(object sender, System.EventArgs e)
		{
			if (yListView.Items.Count == 0)
			{
				return;
			}

			foreach (ListViewItem item in yListView.Items) 
			{
				yListView.Items.Remove(item);
				ListViewItem yItem = (ListViewItem) item.Clone();
				leftListView.Items.Add(yItem);
			}
		}

		/// <summary>
		/// Builds and shows the options GUI for the stored guiType. Nothing from it is read back
		/// into this dialog.
		/// </summary>
		private void btnOptions_Click(object sender, System.EventArgs e)
		{
			GUIGenerator guiGenerator = GUIGenerator.CreateInstance();
			guiGenerator.CreateGUI(guiType);
		}

		/// <summary>
		/// Closes without assigning selectedData, so GetSelectedData keeps whatever value it
		/// already had.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Case traced: Y list empty and X list filled. Only errorProvider1 is set, errorFlag is
		/// true, DialogResult is not changed, and the dialog stays open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			bool	errorFlag = false;

			// Both lists are checked before anything returns, so both flags can show at once. The
			// Y list is the event/time variable and the X list the measured-value variable.
			if (yListView.Items.Count == 0)
			{
				errorFlag = true;
				errorProvider1.SetError(yListView, "You must select a Y Axis variable!");
			}

			if (xListView.Items.Count == 0)
			{
				errorFlag = true;
				errorProvider2.SetError(xListView, "You must select a X Axis variable!");
			}	

			if (!errorFlag)
			{
				// SelectedItem is null when no group variable was picked from the list.
				Variable groupByVariable	= (Variable) comboBoxSelectedGroupVariable.SelectedItem;
				// With no group variable chosen, -1 is passed on.
				int groupByColIndex			= groupByVariable == null ? -1 : groupByVariable.colIndex;
				// Both getters run only after the emptiness checks above, so each index read finds
				// one item.
				int xColumnIndex			= GetXSelectedColumnIndex();
				int yColumnIndex			= GetSelectedYColumnIndex();
				
				// selectedData is only assigned here, so GetSelectedData returns null until an OK
				// passes both checks.
				selectedData = new SelectedData(xColumnIndex, yColumnIndex, groupByColIndex);
				// Setting DialogResult on a form shown with ShowDialog closes it and returns OK to
				// the caller.
				DialogResult = DialogResult.OK;
			}
		}
	}
}
