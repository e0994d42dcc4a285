/*
 * A dialog that lets the user choose either a background variable and an area-of-concern (AOC)
 * variable, or one variable plus a group variable with two of its item values as background and
 * AOC. The constructor sets up the list columns and starts the form in the no-group mode. LoadData
 * must run before the form is used, because it fills the variable list and the group combo and
 * stores the data cache that the OK and group-change handlers call. The ">>" buttons copy the
 * highlighted list row's name and its Variable tag into text boxes that refuse typing. OK
 * validates with CheckRules, builds a SelectedData from column indices, detect indices and group
 * items, and sets DialogResult; the caller then reads the result through GetSelectedData.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// Summary description for BackAocSelectionForm.
	/// </summary>
	public class BackAocSelectionForm : System.Windows.Forms.Form
	{
		#region main component code
		private System.Windows.Forms.Label lblVariables;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ListView leftListView;
		private System.Windows.Forms.Button btnOptions;
		private System.Windows.Forms.Button btnSelectBackVarNoGroup;
		private System.Windows.Forms.Button btnSelectAocNoGroup;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxBackNoGroup;
		private System.Windows.Forms.TextBox textBoxAocNoGroup;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton radioButtonNoGroup;
		private System.Windows.Forms.RadioButton radioButtonWithGroup;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnSelectVariable;
		private System.Windows.Forms.TextBox textBoxSelectedVar;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// The background and AOC combos hold item strings of the chosen group column and are
		/// refilled whenever the group variable changes. The group combo holds Variable objects, so
		/// its SelectedItem casts back to Variable.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxBackVar;
		private System.Windows.Forms.ComboBox comboBoxAocVar;
		private System.Windows.Forms.ComboBox comboBoxSelectedGroupVariable;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		
		#endregion 
			

		#region Members

		// Default Initialization to NONE to get rid of error message.
		private GUITYPE guiType = GUITYPE.NONE;
		/// <summary>
		/// Set only by LoadData; the OK and group-change handlers call it, so they need LoadData to
		/// have run.
		/// </summary>
		private IDataCache dataCache = null;
		private string productName = "";
		/// <summary>
		/// Stays null until OK passes every rule, so after Cancel GetSelectedData returns null.
		/// </summary>
		ISelectedData selectedData = null;
		/// <summary>
		/// Picks which variable array LoadData puts in the list.
		/// </summary>
		bool enableNDs = true;
		/// <summary>
		/// Holds the message of the first rule that CheckRules finds broken; OK shows it in a
		/// message box.
		/// </summary>
		string errorMessage = "";

		#endregion

		#region Constructors

		// Constructor
		public BackAocSelectionForm(string productName, string windowTitle, GUITYPE guiType, bool enableNDs)
		{
			// Must run first, since every following line touches controls created here.
			InitializeComponent();
			
			this.enableNDs = enableNDs;
			this.productName = productName;
			this.Text = windowTitle;
			this.guiType = guiType;
			
			if(guiType == GUITYPE.LOADDATAANDDESIGNCORR)
				btnOptions.Visible = false;

			// Checking this radio button fires radioButtonNoGroup_CheckedChanged, which enables
			// the no-group controls and disables the group ones.
			radioButtonNoGroup.Checked = true;
			// Sorted list with Name, ID and Count columns, matching the three values
			// AddItemsToLeftListView writes for each row.
			AddHeaders(leftListView,true,true);
		}
		#endregion

		#region Public methods

		/// <summary>
		/// When enableNDs is true, only variables with matching detects are listed; otherwise the
		/// full list-view array is used. Items are appended without clearing, so a second call adds
		/// rows again.
		/// </summary>
		public void LoadData(IDataCache dataCache)
		{
			if(enableNDs == true)
				this.AddItemsToLeftListView(dataCache.GetVariablesWithMatchingDetects());
			else
				this.AddItemsToLeftListView(dataCache.GetVariableArrayForListView());
			this.AddItemsToGroupComboBox(dataCache.GetPossibleGroupVariableArray());
			this.dataCache = dataCache;
			// Nothing is selected when the data cache returns no variables.
			if(this.leftListView.Items.Count > 0)
				this.leftListView.Items[0].Selected = true;
		}
		
		public ISelectedData GetSelectedData()
		{
			return this.selectedData;
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// Sets detail view with full-row selection, and keeps the selection visible when the list
		/// loses focus. When autoSort is true, a CompareListViewItems built with 1 and false
		/// becomes the sorter. Columns are added in the order Name, ID, then the optional Count.
		/// </summary>
		private void AddHeaders(ListView listView,bool autoSort,bool addVarCount)
		{
			listView.HideSelection = false;
			listView.View = View.Details;
			listView.GridLines = false;
			listView.FullRowSelect=true;
			if(autoSort == true)
				listView.ListViewItemSorter = new CompareListViewItems(1,false);
			
			ColumnHeader ch = null;
			ch = new ColumnHeader();
			ch.Text = "Name";
			ch.Width = 95;
			listView.Columns.Add(ch);

			ch = new ColumnHeader();
			ch.Text = "ID";
			ch.Width = 70;
			listView.Columns.Add(ch);

			if(addVarCount == true)
			{
				ch = new ColumnHeader();
				ch.Text = "Count";
				ch.Width = 55;
				listView.Columns.Add(ch);
			}
		}
		/// <summary>
		/// Each row shows the name, then colIndex as ID and variableSize as Count. The Variable
		/// itself goes in Tag, which is what the "&gt;&gt;" buttons copy. An empty array adds no
		/// rows.
		/// </summary>
		private void AddItemsToLeftListView(Variable[] variableArray)
		{
			for(int i=0; i< variableArray.Length; i++)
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
		/// Adds the Variable objects themselves, so the combo shows their ToString text and
		/// SelectedItem can be cast back.
		/// </summary>
		private void AddItemsToGroupComboBox(Variable[] variableArray)
		{
			for(int i=0; i< variableArray.Length; i++)
			{
				this.comboBoxSelectedGroupVariable.Items.Add(variableArray[i]);
			}
		}
		/// <summary>
		/// No-group mode returns the background and AOC column indices in that order; with
		/// background colIndex 3 and AOC colIndex 7 it returns {3, 7}. Group mode returns the
		/// single selected variable's index. Relies on CheckRules having confirmed the tags are
		/// set, and throws if neither radio button is checked.
		/// </summary>
		private int[] GetXSelectedColumnIndices()
		{
			// First check 'no group' radio button;
			// Then check 'with group' radio button;
			
			int[] returnValues=null;

			if(this.radioButtonNoGroup.Checked == true)
			{
				returnValues = new int[2];
				
				Variable backVariable = (Variable)this.textBoxBackNoGroup.Tag;
				returnValues[0] = backVariable.colIndex;

				Variable aocVariable = (Variable)this.textBoxAocNoGroup.Tag;
				returnValues[1] = aocVariable.colIndex;
			}
			// check 'with group' radio button now
			if(this.radioButtonWithGroup.Checked == true)
			{
				Variable selectedVariable = (Variable)this.textBoxSelectedVar.Tag;

				returnValues = new int[1];
				returnValues[0] = selectedVariable.colIndex;
			}

			if(returnValues == null)
			{
				throw new Exception("Software Developer: This should be fixed immediately");
			}
			return returnValues;

		}
		/// <summary>
		/// Returns null in no-group mode. Otherwise it returns the background item, then the AOC
		/// item. It needs both combos to have a selection, which CheckRules ensures.
		/// </summary>
		public string[] GetSelectedGroupItems()
		{
			if(this.radioButtonNoGroup.Checked == true)
				return null;

			string[] items = new string[2];
			items[0] = this.comboBoxBackVar.SelectedItem.ToString();
			items[1] = this.comboBoxAocVar.SelectedItem.ToString();
			return items;
		}
		/// <summary>
		/// Removes every 'C' and 'c' and parses the rest, so "C12" becomes 12. Any other leftover
		/// character makes Int32.Parse throw.
		/// </summary>
		private int ParseColumnIndex(string colName)
		{
			colName = colName.Replace("C","");
			colName = colName.Replace("c","");
			return Int32.Parse(colName);
		}
		/// <summary>
		/// Rules are checked in a fixed order and the first failure stores its message and returns
		/// false. In group mode the chosen variable and the group variable must have equal
		/// variableSize; sizes 20 and 18, for example, fail before the item combos are checked.
		/// </summary>
		private bool CheckRules()
		{
			// Rule 1 :
			// Select Background and AOC when group variables are None

			if(this.radioButtonNoGroup.Checked == true)
			{
				if(this.textBoxBackNoGroup.Tag == null)
				{
					this.errorMessage = "Rule: Background variable must be selected.";
					return false;
				}
				if(this.textBoxAocNoGroup.Tag == null)
				{
					this.errorMessage = "Rule: Area of concern variable (AOC) must be selected.";
					return false;
				}
			}
			else
			{
				// Rule: Select a variable when Groups are not none

				if(this.textBoxSelectedVar.Tag == null)
				{
					this.errorMessage = "Rule: A variable must be selected.";
					return false;
				}
				// Rule: Select a Group Variable when Groups are not none
				if(this.comboBoxSelectedGroupVariable.SelectedIndex == -1)
				{
					this.errorMessage = "Rule: A group variable must be selected.";
					return false;
				}
				// Rule: Size(X) = Size(selected Group Variable)
				Variable x = (Variable)this.textBoxSelectedVar.Tag;
				Variable group = (Variable)this.comboBoxSelectedGroupVariable.SelectedItem;
				if(x.variableSize != group.variableSize)
				{
					this.errorMessage = "Rule: Size(group variable) = Size(selected variable). \nBut size of selected X Variable '" + x.variableName + "' does not match selected group Variable '" + group.variableName + "'";
					return false;
				}
				
				// Get selectedIndex on background and AOC combo boxes
				if(this.comboBoxBackVar.SelectedIndex ==-1)
				{
					this.errorMessage = "Rule: A group item must be selected as background.";
					return false;
				}
				if(this.comboBoxAocVar.SelectedIndex ==-1)
				{
					this.errorMessage = "Rule: A group item must be selected as area of concern (aoc).";
					return false;
				}
			}
			
			return true;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.lblVariables = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnSelectAocNoGroup = new System.Windows.Forms.Button();
			this.btnSelectBackVarNoGroup = new System.Windows.Forms.Button();
			this.leftListView = new System.Windows.Forms.ListView();
			this.btnOptions = new System.Windows.Forms.Button();
			this.radioButtonNoGroup = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxBackNoGroup = new System.Windows.Forms.TextBox();
			this.textBoxAocNoGroup = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.radioButtonWithGroup = new System.Windows.Forms.RadioButton();
			this.btnSelectVariable = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxSelectedVar = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.comboBoxBackVar = new System.Windows.Forms.ComboBox();
			this.comboBoxAocVar = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.comboBoxSelectedGroupVariable = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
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
			this.btnCancel.Location = new System.Drawing.Point(520, 384);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(104, 40);
			this.btnCancel.TabIndex = 18;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(384, 384);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(104, 40);
			this.btnOK.TabIndex = 17;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnSelectAocNoGroup
			// 
			this.btnSelectAocNoGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSelectAocNoGroup.Location = new System.Drawing.Point(254, 104);
			this.btnSelectAocNoGroup.Name = "btnSelectAocNoGroup";
			this.btnSelectAocNoGroup.Size = new System.Drawing.Size(56, 23);
			this.btnSelectAocNoGroup.TabIndex = 15;
			this.btnSelectAocNoGroup.Text = ">>";
			this.btnSelectAocNoGroup.Click += new System.EventHandler(this.btnSelectAocNoGroup_Click);
			// 
			// btnSelectBackVarNoGroup
			// 
			this.btnSelectBackVarNoGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSelectBackVarNoGroup.Location = new System.Drawing.Point(254, 73);
			this.btnSelectBackVarNoGroup.Name = "btnSelectBackVarNoGroup";
			this.btnSelectBackVarNoGroup.Size = new System.Drawing.Size(56, 23);
			this.btnSelectBackVarNoGroup.TabIndex = 14;
			this.btnSelectBackVarNoGroup.Text = ">>";
			this.btnSelectBackVarNoGroup.Click += new System.EventHandler(this.btnSelectBackVarNoGroup_Click);
			// 
			// leftListView
			// 
			this.leftListView.Location = new System.Drawing.Point(14, 33);
			this.leftListView.MultiSelect = false;
			this.leftListView.Name = "leftListView";
			this.leftListView.Size = new System.Drawing.Size(224, 391);
			this.leftListView.TabIndex = 13;
			// 
			// btnOptions
			// 
			this.btnOptions.Location = new System.Drawing.Point(256, 352);
			this.btnOptions.Name = "btnOptions";
			this.btnOptions.Size = new System.Drawing.Size(104, 40);
			this.btnOptions.TabIndex = 23;
			this.btnOptions.Text = "Options";
			this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
			// 
			// radioButtonNoGroup
			// 
			this.radioButtonNoGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
			this.radioButtonNoGroup.Location = new System.Drawing.Point(256, 32);
			this.radioButtonNoGroup.Name = "radioButtonNoGroup";
			this.radioButtonNoGroup.Size = new System.Drawing.Size(216, 24);
			this.radioButtonNoGroup.TabIndex = 24;
			this.radioButtonNoGroup.Text = "Without Group Variable";
			this.radioButtonNoGroup.CheckedChanged += new System.EventHandler(this.radioButtonNoGroup_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(328, 72);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(168, 24);
			this.label1.TabIndex = 21;
			this.label1.Text = "Background / Ambient";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(328, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(160, 24);
			this.label3.TabIndex = 21;
			this.label3.Text = "Area of Concern / Site";
			// 
			// textBoxBackNoGroup
			// 
			this.textBoxBackNoGroup.Location = new System.Drawing.Point(504, 72);
			this.textBoxBackNoGroup.Name = "textBoxBackNoGroup";
			this.textBoxBackNoGroup.Size = new System.Drawing.Size(128, 20);
			this.textBoxBackNoGroup.TabIndex = 25;
			this.textBoxBackNoGroup.Text = "";
			this.textBoxBackNoGroup.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxControl_KeyPress);
			// 
			// textBoxAocNoGroup
			// 
			this.textBoxAocNoGroup.Location = new System.Drawing.Point(504, 104);
			this.textBoxAocNoGroup.Name = "textBoxAocNoGroup";
			this.textBoxAocNoGroup.Size = new System.Drawing.Size(128, 20);
			this.textBoxAocNoGroup.TabIndex = 25;
			this.textBoxAocNoGroup.Text = "";
			this.textBoxAocNoGroup.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxControl_KeyPress);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(248, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(400, 16);
			this.label2.TabIndex = 19;
			this.label2.Text = "¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯";
			// 
			// radioButtonWithGroup
			// 
			this.radioButtonWithGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
			this.radioButtonWithGroup.Location = new System.Drawing.Point(256, 168);
			this.radioButtonWithGroup.Name = "radioButtonWithGroup";
			this.radioButtonWithGroup.Size = new System.Drawing.Size(216, 24);
			this.radioButtonWithGroup.TabIndex = 24;
			this.radioButtonWithGroup.Text = "With Group Variable";
			this.radioButtonWithGroup.CheckedChanged += new System.EventHandler(this.radioButtonWithGroup_CheckedChanged);
			// 
			// btnSelectVariable
			// 
			this.btnSelectVariable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSelectVariable.Location = new System.Drawing.Point(256, 200);
			this.btnSelectVariable.Name = "btnSelectVariable";
			this.btnSelectVariable.Size = new System.Drawing.Size(56, 23);
			this.btnSelectVariable.TabIndex = 14;
			this.btnSelectVariable.Text = ">>";
			this.btnSelectVariable.Click += new System.EventHandler(this.btnSelectVariable_Click);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(328, 232);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 24);
			this.label4.TabIndex = 21;
			this.label4.Text = "Group Var";
			// 
			// textBoxSelectedVar
			// 
			this.textBoxSelectedVar.Location = new System.Drawing.Point(504, 200);
			this.textBoxSelectedVar.Name = "textBoxSelectedVar";
			this.textBoxSelectedVar.Size = new System.Drawing.Size(128, 20);
			this.textBoxSelectedVar.TabIndex = 25;
			this.textBoxSelectedVar.Text = "";
			this.textBoxSelectedVar.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxControl_KeyPress);
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(328, 200);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 24);
			this.label5.TabIndex = 21;
			this.label5.Text = "Variable";
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(328, 296);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(176, 24);
			this.label6.TabIndex = 21;
			this.label6.Text = "Area of Concern / Site";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(328, 264);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(160, 24);
			this.label7.TabIndex = 21;
			this.label7.Text = "Background / Ambient";
			// 
			// comboBoxBackVar
			// 
			this.comboBoxBackVar.Location = new System.Drawing.Point(504, 264);
			this.comboBoxBackVar.Name = "comboBoxBackVar";
			this.comboBoxBackVar.Size = new System.Drawing.Size(136, 21);
			this.comboBoxBackVar.TabIndex = 22;
			this.comboBoxBackVar.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxControl_KeyPress);
			// 
			// comboBoxAocVar
			// 
			this.comboBoxAocVar.Location = new System.Drawing.Point(504, 296);
			this.comboBoxAocVar.Name = "comboBoxAocVar";
			this.comboBoxAocVar.Size = new System.Drawing.Size(136, 21);
			this.comboBoxAocVar.TabIndex = 22;
			this.comboBoxAocVar.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxControl_KeyPress);
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(248, 328);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(392, 16);
			this.label8.TabIndex = 19;
			this.label8.Text = "¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯";
			// 
			// comboBoxSelectedGroupVariable
			// 
			this.comboBoxSelectedGroupVariable.Location = new System.Drawing.Point(504, 232);
			this.comboBoxSelectedGroupVariable.Name = "comboBoxSelectedGroupVariable";
			this.comboBoxSelectedGroupVariable.Size = new System.Drawing.Size(136, 21);
			this.comboBoxSelectedGroupVariable.TabIndex = 26;
			this.comboBoxSelectedGroupVariable.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxControl_KeyPress);
			this.comboBoxSelectedGroupVariable.SelectedValueChanged += new System.EventHandler(this.comboBoxSelectedGroupVariable_SelectedValueChanged);
			this.comboBoxSelectedGroupVariable.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectedGroupVariable_SelectedIndexChanged);
			// 
			// BackAocSelectionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(650, 440);
			this.ControlBox = false;
			this.Controls.Add(this.textBoxBackNoGroup);
			this.Controls.Add(this.textBoxAocNoGroup);
			this.Controls.Add(this.textBoxSelectedVar);
			this.Controls.Add(this.radioButtonNoGroup);
			this.Controls.Add(this.btnOptions);
			this.Controls.Add(this.lblVariables);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnSelectAocNoGroup);
			this.Controls.Add(this.btnSelectBackVarNoGroup);
			this.Controls.Add(this.leftListView);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.radioButtonWithGroup);
			this.Controls.Add(this.btnSelectVariable);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.comboBoxBackVar);
			this.Controls.Add(this.comboBoxAocVar);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.comboBoxSelectedGroupVariable);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "BackAocSelectionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "BackAocSelectionForm";
			this.ResumeLayout(false);

		}
		#endregion

		
		private void btnOK_Click_old(object sender, System.EventArgs e)
		{
			// Check for rules here
			bool ruleApproved = this.CheckRules();
			if(ruleApproved == false)
			{
				MessageBox.Show(this.errorMessage,this.productName);
				return;
			}
			
			// Get X selected column
			Variable groupColumnName = (Variable)this.comboBoxSelectedGroupVariable.SelectedItem;
			int groupColumnIndex = (this.radioButtonWithGroup.Checked == true)?groupColumnName.colIndex:-1;

			int[] xColumnIndices = this.GetXSelectedColumnIndices();
			int[] xNDIndices = this.dataCache.GetMatchingDetectColumnIndices(xColumnIndices);

			
			string[] groupItems = this.GetSelectedGroupItems();
			this.selectedData = new SelectedData(xColumnIndices, xNDIndices, groupColumnIndex, groupItems);
			this.Hide();
		}

		/// <summary>
		/// Group mode also collects the group column index and the two chosen item strings. Both
		/// modes take the x column indices from GetXSelectedColumnIndices.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Check for rules here
			bool ruleApproved = this.CheckRules();
			if(ruleApproved == false)
			{
				MessageBox.Show(this.errorMessage,this.productName);
				return;
			}
			
			Variable selectedGroupVar = null;
			// Get group column index
			int groupColumnIndex = -1; // this is in no group condition
			string[] groupItems = null;
			
			int[] xColumnIndices=null;

			if(this.radioButtonWithGroup.Checked == true)
			{
				// Get selected group variable object
				selectedGroupVar = (Variable)this.comboBoxSelectedGroupVariable.SelectedItem;
				
				// Get the x group variable index
				groupColumnIndex = selectedGroupVar.colIndex;

				// Get selected items as string array
				groupItems = this.GetSelectedGroupItems();

				// Get x column indices
				xColumnIndices = this.GetXSelectedColumnIndices();
			}
			else
			{
				// get  x column indices
				xColumnIndices = this.GetXSelectedColumnIndices();
			}

			// Get xND column indices
			int[] xNDIndices = this.dataCache.GetMatchingDetectColumnIndices(xColumnIndices);


			// The detect indices come from the data cache for the same x indices. groupColumnIndex
			// stays -1 and groupItems stays null in no-group mode.
			this.selectedData = new SelectedData(xColumnIndices, xNDIndices, groupColumnIndex, groupItems);
			// Ended with a result, not disposed, so the caller can still call GetSelectedData afterwards.
			this.DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// Leaves selectedData unchanged.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
		/// <summary>
		/// Opens a further GUI chosen by this form's guiType; the button is hidden for
		/// LOADDATAANDDESIGNCORR.
		/// </summary>
		private void btnOptions_Click(object sender, System.EventArgs e)
		{
			GUIGenerator v = GUIGenerator.CreateInstance();
			v.CreateGUI(this.guiType);
		}
		/// <summary>
		/// Enables exactly one section: the no-group buttons and boxes when this button is checked,
		/// the group controls otherwise.
		/// </summary>
		private void radioButtonNoGroup_CheckedChanged(object sender, System.EventArgs e)
		{
			bool radioButtonChecked = this.radioButtonNoGroup.Checked;
			
			// With Group section
			this.btnSelectVariable.Enabled = !radioButtonChecked;
			this.textBoxSelectedVar.Enabled = !radioButtonChecked;
			this.comboBoxSelectedGroupVariable.Enabled = !radioButtonChecked;
			this.comboBoxBackVar.Enabled = !radioButtonChecked;
			this.comboBoxAocVar.Enabled = !radioButtonChecked;
			
			// No Group section
			this.btnSelectBackVarNoGroup.Enabled = radioButtonChecked;
			this.btnSelectAocNoGroup.Enabled = radioButtonChecked;
			this.textBoxBackNoGroup.Enabled = radioButtonChecked;
			this.textBoxAocNoGroup.Enabled = radioButtonChecked;


		}
		/// <summary>
		/// Copies the highlighted row's name and Variable into the background box. With no row
		/// highlighted nothing changes, so an earlier choice stays.
		/// </summary>
		private void btnSelectBackVarNoGroup_Click(object sender, System.EventArgs e)
		{
			if(this.leftListView.SelectedItems.Count > 0)
			{
				this.textBoxBackNoGroup.Text = this.leftListView.SelectedItems[0].Text;
				this.textBoxBackNoGroup.Tag = this.leftListView.SelectedItems[0].Tag;
			}

		}

		private void btnSelectAocNoGroup_Click(object sender, System.EventArgs e)
		{
			if(this.leftListView.SelectedItems.Count > 0)
			{
				this.textBoxAocNoGroup.Text = this.leftListView.SelectedItems[0].Text;
				this.textBoxAocNoGroup.Tag = this.leftListView.SelectedItems[0].Tag;
			}
		}
		private void btnSelectVariable_Click(object sender, System.EventArgs e)
		{
			if(this.leftListView.SelectedItems.Count > 0)
			{
				this.textBoxSelectedVar.Text = this.leftListView.SelectedItems[0].Text;
				this.textBoxSelectedVar.Tag = this.leftListView.SelectedItems[0].Tag;
			}
		}
		/// <summary>
		/// Marks every keystroke handled, so these boxes and combos change only through the
		/// "&gt;&gt;" buttons or list selection. Their Tag then always matches a list row.
		/// </summary>
		private void textBoxControl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		/// <summary>
		/// Clears both item combos first, so a stale background or AOC item cannot outlive a change
		/// of group variable. With no group variable selected they stay empty; otherwise both get
		/// the items the data cache returns for that group column.
		/// </summary>
		private void comboBoxSelectedGroupVariable_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Remove selection and clear items from first and second comboboxes
			this.comboBoxBackVar.SelectedIndex = -1;
			this.comboBoxAocVar.SelectedIndex = -1;
			this.comboBoxBackVar.Items.Clear();
			this.comboBoxAocVar.Items.Clear();
			
			if(this.comboBoxSelectedGroupVariable.SelectedIndex == -1)
			{
				return;
			}
			// Add items to first and second combo boxes
			Variable vrb = (Variable)this.comboBoxSelectedGroupVariable.SelectedItem;
			int yIndex = vrb.colIndex;
			string[] yItems = this.dataCache.GetGroupVariableItemsFromAColumn(yIndex);
			foreach(string item in yItems)
			{
				this.comboBoxBackVar.Items.Add(item);
				this.comboBoxAocVar.Items.Add(item);
			}

		}
		#endregion

		/// <summary>
		/// Reads radioButtonNoGroup, not this button. The two buttons are exclusive, so this gives
		/// the same enabling as radioButtonNoGroup_CheckedChanged.
		/// </summary>
		private void radioButtonWithGroup_CheckedChanged(object sender, System.EventArgs e)
		{
			bool radioButtonChecked = this.radioButtonNoGroup.Checked;
			
			// With Group section
			this.btnSelectVariable.Enabled = !radioButtonChecked;
			this.textBoxSelectedVar.Enabled = !radioButtonChecked;
			this.comboBoxSelectedGroupVariable.Enabled = !radioButtonChecked;
			this.comboBoxBackVar.Enabled = !radioButtonChecked;
			this.comboBoxAocVar.Enabled = !radioButtonChecked;
			
			// No Group section
			this.btnSelectBackVarNoGroup.Enabled = radioButtonChecked;
			this.btnSelectAocNoGroup.Enabled = radioButtonChecked;
			this.textBoxBackNoGroup.Enabled = radioButtonChecked;
			this.textBoxAocNoGroup.Enabled = radioButtonChecked;

		}

		/// <summary>
		/// Performs the same rebuild as the SelectedValueChanged handler, and a selection change
		/// can raise both. Each clears before adding, so the combos end up holding one copy of the
		/// items.
		/// </summary>
		private void comboBoxSelectedGroupVariable_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Remove selection and clear items from first and second comboboxes
			this.comboBoxBackVar.SelectedIndex = -1;
			this.comboBoxAocVar.SelectedIndex = -1;
			this.comboBoxBackVar.Items.Clear();
			this.comboBoxAocVar.Items.Clear();
			
			if(this.comboBoxSelectedGroupVariable.SelectedIndex == -1)
			{
				return;
			}
			// Add items to first and second combo boxes
			Variable vrb = (Variable)this.comboBoxSelectedGroupVariable.SelectedItem;
			int yIndex = vrb.colIndex;
			string[] yItems = this.dataCache.GetGroupVariableItemsFromAColumn(yIndex);
			foreach(string item in yItems)
			{
				this.comboBoxBackVar.Items.Add(item);
				this.comboBoxAocVar.Items.Add(item);
			}

		}

	}
}
