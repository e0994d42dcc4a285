/*
 * Lets the user pick one or more variables and a group column, checks the choice, and packs the
 * chosen column indices into a SelectedData. The caller builds the form, then calls LoadData with
 * a data cache before the user can press OK, because btnOK_Click asks that cache for detect
 * columns. After the dialog ends, the caller reads GetSelectedData. A result is stored only when
 * CheckRules passes, so a cancelled form leaves it null. The group-required flag is fixed at
 * construction and switches multi-select, the Options button and the "no group" entry together.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// Selection form of the single-sample tests: one variable, and optionally a group variable
	/// whose items split it into samples. GroupRequiredVariableSelectionForm below is the same
	/// form with several variables and a group that must be chosen.
	/// </summary>
	public class SingleVariableSelectionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblVariables;
		private System.Windows.Forms.Label lblGroupByVar;
		private System.Windows.Forms.ListView leftListView;
		private System.Windows.Forms.ComboBox comboBoxSelectedGroupVariable;
		private System.Windows.Forms.Button btnOptions;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		// First item of the group box when the group may be left out.
		private const string NO_GROUP = "<No Group>";

		private GUITYPE guiType = GUITYPE.NONE;
		private IDataCache dataCache = null;
		private string productName = "";
		// Stays null when the user cancels.
		private ISelectedData selectedData = null;
		/// <summary>
		/// Chooses which variable list LoadData shows: only variables with matching detect columns,
		/// or every listed variable.
		/// </summary>
		private bool enableNDs = true;
		private bool groupRequired = false;
		/// <summary>
		/// Set by CheckRules just before it returns false and shown by btnOK_Click.
		/// </summary>
		private string errorMessage = "";

		public SingleVariableSelectionForm(string productName, string windowTitle, GUITYPE guiType, bool enableNDs)
			: this(productName, windowTitle, guiType, enableNDs, false)
		{
		}

		/// <summary>
		/// The public constructor passes false here; GroupRequiredVariableSelectionForm passes
		/// true, with enableNDs false.
		/// </summary>
		protected SingleVariableSelectionForm(string productName, string windowTitle, GUITYPE guiType, bool enableNDs, bool groupRequired)
		{
			InitializeComponent();
			this.productName = productName;
			this.Text = windowTitle;
			this.guiType = guiType;
			this.enableNDs = enableNDs;
			this.groupRequired = groupRequired;

			// With a required group several variables may be picked, and there is no "no group"
			// item. No options dialog belongs to the group-required methods.
			leftListView.MultiSelect = groupRequired;
			btnOptions.Visible = !groupRequired;
			if (!groupRequired)
			{
				// NO_GROUP is a string, not a Variable, so the "as Variable" casts later give null
				// and the form treats it as no group.
				comboBoxSelectedGroupVariable.Items.Add(NO_GROUP);
				comboBoxSelectedGroupVariable.SelectedIndex = 0;
			}
			AddHeaders(leftListView);
		}

		public void LoadData(IDataCache dataCache)
		{
			if (enableNDs)
				AddItemsToLeftListView(dataCache.GetVariablesWithMatchingDetects());
			else
				AddItemsToLeftListView(dataCache.GetVariableArrayForListView());

			// Group variables follow NO_GROUP. In optional mode index 0 stays selected. In
			// required mode nothing is selected until the user picks, so CheckRules reports the
			// missing group.
			foreach (Variable variable in dataCache.GetPossibleGroupVariableArray())
				comboBoxSelectedGroupVariable.Items.Add(variable);
			// btnOK_Click asks dataCache for the detect columns.
			this.dataCache = dataCache;
			// Preselects the first row so a user with one variable can press OK at once. An empty
			// list leaves nothing selected, and OK then fails rule 1.
			if (leftListView.Items.Count > 0)
				leftListView.Items[0].Selected = true;
		}

		/// <summary>
		/// Returns the selection, or null if the form was cancelled.
		/// </summary>
		public ISelectedData GetSelectedData()
		{
			return this.selectedData;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblVariables = new System.Windows.Forms.Label();
			this.lblGroupByVar = new System.Windows.Forms.Label();
			this.leftListView = new System.Windows.Forms.ListView();
			this.comboBoxSelectedGroupVariable = new System.Windows.Forms.ComboBox();
			this.btnOptions = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblVariables.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblVariables.Location = new System.Drawing.Point(14, 9);
			this.lblVariables.Name = "lblVariables";
			this.lblVariables.Size = new System.Drawing.Size(104, 16);
			this.lblVariables.TabIndex = 0;
			this.lblVariables.Text = "Variables";
			this.leftListView.Location = new System.Drawing.Point(14, 33);
			this.leftListView.Name = "leftListView";
			this.leftListView.Size = new System.Drawing.Size(300, 240);
			this.leftListView.TabIndex = 1;
			this.lblGroupByVar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblGroupByVar.Location = new System.Drawing.Point(14, 284);
			this.lblGroupByVar.Name = "lblGroupByVar";
			this.lblGroupByVar.Size = new System.Drawing.Size(144, 24);
			this.lblGroupByVar.TabIndex = 2;
			this.lblGroupByVar.Text = "Group by Variable";
			this.comboBoxSelectedGroupVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSelectedGroupVariable.Location = new System.Drawing.Point(164, 284);
			this.comboBoxSelectedGroupVariable.Name = "comboBoxSelectedGroupVariable";
			this.comboBoxSelectedGroupVariable.Size = new System.Drawing.Size(150, 21);
			this.comboBoxSelectedGroupVariable.TabIndex = 3;
			this.btnOptions.Location = new System.Drawing.Point(14, 324);
			this.btnOptions.Name = "btnOptions";
			this.btnOptions.TabIndex = 4;
			this.btnOptions.Text = "Options";
			this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
			this.btnOK.Location = new System.Drawing.Point(158, 324);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.Location = new System.Drawing.Point(239, 324);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 360);
			this.ControlBox = false;
			this.Controls.Add(this.lblVariables);
			this.Controls.Add(this.leftListView);
			this.Controls.Add(this.lblGroupByVar);
			this.Controls.Add(this.comboBoxSelectedGroupVariable);
			this.Controls.Add(this.btnOptions);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SingleVariableSelectionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion

		private void AddHeaders(ListView listView)
		{
			// Keeps the chosen rows highlighted while focus is on the group box.
			listView.HideSelection = false;
			listView.View = View.Details;
			listView.FullRowSelect = true;
			// Sorted by the ID column, as in the other selection forms.
			listView.ListViewItemSorter = new CompareListViewItems(1, false);

			string[] names = { "Name", "ID", "Count" };
			int[] widths = { 120, 70, 70 };
			for (int i = 0; i < names.Length; i++)
			{
				ColumnHeader column = new ColumnHeader();
				column.Text = names[i];
				column.Width = widths[i];
				listView.Columns.Add(column);
			}
		}

		/// <summary>
		/// The Variable goes into Tag so CheckRules and btnOK_Click read its size and colIndex
		/// directly rather than parsing the sub-item text.
		/// </summary>
		private void AddItemsToLeftListView(Variable[] variableArray)
		{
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

		//-------------------------------------------------------
		// Rules
		// 1. at least one variable (exactly one without MultiSelect)
		// 2. a group when it is required
		// 3. with a group, size(var) = size(group) for every variable
		//-------------------------------------------------------
		private bool CheckRules()
		{
			// Without MultiSelect at most one row can be selected, so zero is the only failing
			// count here.
			if (leftListView.SelectedItems.Count == 0)
			{
				errorMessage = "Rule: At least one variable must be selected.";
				return false;
			}

			Variable group = comboBoxSelectedGroupVariable.SelectedItem as Variable;
			if (group == null)
			{
				if (groupRequired)
				{
					errorMessage = "Rule: A group variable must be selected.";
					return false;
				}
				return true;
			}

			// Example: with a group of size 20 and variables of sizes 20 and 18, the second one
			// fails, and the message names it. The first mismatch ends the loop.
			foreach (ListViewItem item in leftListView.SelectedItems)
			{
				Variable variable = (Variable)item.Tag;
				if (variable.variableSize != group.variableSize)
				{
					errorMessage = "Rule: When a group variable is selected size(group) = size(var).\n"
						+ "But variable size('" + variable.variableName + "') != group size('" + group.variableName + "')";
					return false;
				}
			}
			return true;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (!CheckRules())
			{
				MessageBox.Show(errorMessage, productName);
				return;
			}

			Variable group = comboBoxSelectedGroupVariable.SelectedItem as Variable;
			// -1 stands for no group, as in SelectedData.
			int groupColumn = (group == null) ? -1 : group.colIndex;
			int[] columns = new int[leftListView.SelectedItems.Count];
			for (int i = 0; i < columns.Length; i++)
				columns[i] = ((Variable)leftListView.SelectedItems[i].Tag).colIndex;
			// Columns are listed in SelectedItems order, and the detect lookup receives them in
			// that order.
			int[] detectColumns = this.dataCache.GetMatchingDetectColumnIndices(columns);

			// No group items are picked in this form, so that argument is null.
			this.selectedData = new SelectedData(columns, detectColumns, groupColumn, null);
			// Ended with a result, not disposed, so the caller can still read GetSelectedData.
			this.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Ends the modal dialog without setting selectedData, so GetSelectedData returns null.
			this.DialogResult = DialogResult.Cancel;
		}

		private void btnOptions_Click(object sender, System.EventArgs e)
		{
			// Opens the GUI for the guiType given at construction. The button is hidden when a
			// group is required.
			GUIGenerator.CreateInstance().CreateGUI(guiType);
		}
	}

	/// <summary>
	/// Selection form of the methods that compare the items of a group (ANOVA): one or more
	/// variables and a group variable that must be chosen.
	/// </summary>
	public class GroupRequiredVariableSelectionForm : SingleVariableSelectionForm
	{
		public GroupRequiredVariableSelectionForm(string productName, GUITYPE guiType)
			: base(productName, "Select Variables and Group", guiType, false, true)
		{
		}
	}
}
