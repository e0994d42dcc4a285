/*
 * Dialog that lets the user pick a confidence level, a test method (Shapiro Wilk or Lilliefors),
 * graph grouping, regression line display and a colour or black-and-white style for one of twelve
 * goodness-of-fit cases, and stores the choices in a shared VarValTable. The constructor reads the
 * five current values for the case named by guiType into private fields and checks the matching
 * radio buttons. Each radio button's CheckedChanged handler then updates those fields as the user
 * clicks. OK copies the fields back under the same case's keys and closes, while Cancel closes
 * without writing, so the table is read only while the form is built and written only on OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// Displays the GOF test form to accept user preferences for a 
	/// Goodness-of-Fit (Normal, Lognormal) test.
	/// </summary>
	public class ConfLevel_SWForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Five group boxes of radio buttons, one group per setting; radio buttons that share a
		/// group box are mutually exclusive, so each group holds one choice.
		/// </summary>
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.RadioButton radioButtonDisplay;
		private System.Windows.Forms.RadioButton radioButtonNoSlopeline;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.RadioButton radioButtonBW;
		private System.Windows.Forms.RadioButton radioButtonColorGradient;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.RadioButton radioButton6;
		private System.Windows.Forms.RadioButton radioButton7;

		/// <summary>
		/// Working copies of the four yes/no settings, loaded in LoadCurrentState, changed by the
		/// radio button handlers and written back only by UpdateUserSelection.
		/// </summary>
		private bool Regress_Line_Flag;
		private bool SW_Flag;
		private bool BW_Flag;		
		private bool GRP_Flag;		
		/// <summary>
		/// Confidence level; the handlers set it only to 0.90, 0.95 or 0.99, and loading snaps any
		/// other stored value to 0.95 (see LoadCurrentState).
		/// </summary>
		private double cc;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shared parameter table, read once while the form is built and written only when OK is
		/// pressed.
		/// </summary>
		private VarValTable varValTable = null;
		/// <summary>
		/// Selects which of the twelve key sets the form reads and writes; any other value, such as
		/// NONE, makes both switches throw.
		/// </summary>
		private GUITYPE guiType = GUITYPE.NONE;
		
		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="varValTable">Table containing the values of the parameters used in the GOF Test.</param>
		/// <param name="guiType">Specifies the case for which this form is being used.</param>
		public ConfLevel_SWForm(VarValTable varValTable, GUITYPE guiType)
		{
			InitializeComponent();
			this.varValTable = varValTable;
			this.guiType = guiType;
			// Must run after InitializeComponent and after both fields are set: it switches on
			// guiType, reads varValTable, and checks radio buttons that must already exist with
			// their handlers attached.
			LoadCurrentState();
		}
		#endregion
		
		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing ){
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region InitializeComponent
		/// <summary>
		/// Builds the fixed-size dialog with the confidence group at the top, then method,
		/// regression lines, graph grouping and display style, and OK and Cancel at the bottom;
		/// every radio button's CheckedChanged is wired to a handler that updates the matching
		/// field.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.radioButtonDisplay = new System.Windows.Forms.RadioButton();
			this.radioButtonNoSlopeline = new System.Windows.Forms.RadioButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.radioButtonBW = new System.Windows.Forms.RadioButton();
			this.radioButtonColorGradient = new System.Windows.Forms.RadioButton();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.radioButton5 = new System.Windows.Forms.RadioButton();
			this.radioButton6 = new System.Windows.Forms.RadioButton();
			this.radioButton7 = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(168, 520);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 32);
			this.btnCancel.TabIndex = 18;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnOK.Location = new System.Drawing.Point(24, 520);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(104, 32);
			this.btnOK.TabIndex = 17;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.radioButton2,
																					this.radioButton1});
			this.groupBox1.Location = new System.Drawing.Point(48, 136);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(192, 80);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Method";
			this.radioButton2.Location = new System.Drawing.Point(24, 48);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(160, 24);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = "Lilliefors";
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			this.radioButton1.Location = new System.Drawing.Point(24, 24);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(160, 24);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.Text = "Shapiro Wilk";
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.radioButton4,
																					this.radioButton3});
			this.groupBox2.Location = new System.Drawing.Point(48, 328);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(192, 80);
			this.groupBox2.TabIndex = 19;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Graphs by Group";
			this.radioButton4.Location = new System.Drawing.Point(24, 48);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.TabIndex = 1;
			this.radioButton4.Text = "Group Graphs";
			this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
			this.radioButton3.Location = new System.Drawing.Point(24, 24);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(112, 16);
			this.radioButton3.TabIndex = 0;
			this.radioButton3.Text = "Individual Graphs";
			this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
			this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.radioButtonDisplay,
																					this.radioButtonNoSlopeline});
			this.groupBox3.Location = new System.Drawing.Point(48, 232);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(192, 80);
			this.groupBox3.TabIndex = 26;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Display Regression Lines";
			this.radioButtonDisplay.Location = new System.Drawing.Point(24, 48);
			this.radioButtonDisplay.Name = "radioButtonDisplay";
			this.radioButtonDisplay.Size = new System.Drawing.Size(168, 24);
			this.radioButtonDisplay.TabIndex = 1;
			this.radioButtonDisplay.Text = "Display Regression Lines";
			this.radioButtonDisplay.CheckedChanged += new System.EventHandler(this.radioButtonDisplay_CheckedChanged);
			this.radioButtonNoSlopeline.Location = new System.Drawing.Point(24, 24);
			this.radioButtonNoSlopeline.Name = "radioButtonNoSlopeline";
			this.radioButtonNoSlopeline.Size = new System.Drawing.Size(144, 16);
			this.radioButtonNoSlopeline.TabIndex = 0;
			this.radioButtonNoSlopeline.Text = "Do Not Display";
			this.radioButtonNoSlopeline.CheckedChanged += new System.EventHandler(this.radioButtonNoSlopeline_CheckedChanged);
			this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.radioButtonBW,
																					this.radioButtonColorGradient});
			this.groupBox4.Location = new System.Drawing.Point(48, 424);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(192, 80);
			this.groupBox4.TabIndex = 31;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Graphical Display Options";
			this.radioButtonBW.Location = new System.Drawing.Point(24, 48);
			this.radioButtonBW.Name = "radioButtonBW";
			this.radioButtonBW.Size = new System.Drawing.Size(176, 24);
			this.radioButtonBW.TabIndex = 1;
			this.radioButtonBW.Text = "For Export (BW Printers)";
			this.radioButtonBW.CheckedChanged += new System.EventHandler(this.radioButtonBW_CheckedChanged);
			this.radioButtonColorGradient.Location = new System.Drawing.Point(24, 24);
			this.radioButtonColorGradient.Name = "radioButtonColorGradient";
			this.radioButtonColorGradient.Size = new System.Drawing.Size(144, 16);
			this.radioButtonColorGradient.TabIndex = 0;
			this.radioButtonColorGradient.Text = "Color Gradient";
			this.radioButtonColorGradient.CheckedChanged += new System.EventHandler(this.radioButtonColorGradient_CheckedChanged);
			this.groupBox5.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.radioButton5,
																					this.radioButton6,
																					this.radioButton7});
			this.groupBox5.Location = new System.Drawing.Point(48, 16);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(192, 104);
			this.groupBox5.TabIndex = 34;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Select Confidence Level";
			this.radioButton5.Location = new System.Drawing.Point(48, 72);
			this.radioButton5.Name = "radioButton5";
			this.radioButton5.TabIndex = 2;
			this.radioButton5.Text = "99 %";
			this.radioButton5.CheckedChanged += new System.EventHandler(this.radioButton5_CheckedChanged);
			this.radioButton6.Location = new System.Drawing.Point(48, 44);
			this.radioButton6.Name = "radioButton6";
			this.radioButton6.TabIndex = 1;
			this.radioButton6.Text = "95 %";
			this.radioButton6.CheckedChanged += new System.EventHandler(this.radioButton6_CheckedChanged);
			this.radioButton7.Location = new System.Drawing.Point(48, 16);
			this.radioButton7.Name = "radioButton7";
			this.radioButton7.TabIndex = 0;
			this.radioButton7.Text = "90 %";
			this.radioButton7.CheckedChanged += new System.EventHandler(this.radioButton7_CheckedChanged);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(282, 568);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(400, 200);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfLevel_SWForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Goodness-of-Fit (Normal, Lognormal)";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		
		/// <summary>
		/// Commits the current field values to the table for this case, then closes; this is the
		/// only path that writes to varValTable.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			UpdateUserSelection();
			this.Close();
		}

		/// <summary>
		/// Closes without calling UpdateUserSelection, so clicks made in the dialog are discarded
		/// and the table keeps its earlier values.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		#region UpdateUserSelection
		/// <summary>
		/// Retrieves the current state from the form (OK, Cancel selection) and updates 
		/// the paramter values in VarValTable.
		/// </summary>
		private void UpdateUserSelection()
		{
			// Each case writes the same five fields to its own five keys, so adding a GUITYPE
			// needs a matching case both here and in LoadCurrentState, using the same keys.
			switch (guiType){
				case GUITYPE.GOF_FULL_Normal:
					varValTable[VAR.d_GOF_FULL_NORMAL_CC]				= cc;
					varValTable[VAR.b_GOF_FULL_NORMAL_SW_TEST]			= SW_Flag;
					varValTable[VAR.b_GOF_FULL_NORMAL_GRP_FLAG]			= GRP_Flag;
					varValTable[VAR.b_GOF_FULL_NORMAL_REGRESS_LINE]		= Regress_Line_Flag;
					varValTable[VAR.b_GOF_FULL_NORMAL_BW_FLAG]			= BW_Flag;
					break;
				case GUITYPE.GOF_FULL_Lognormal:
					varValTable[VAR.d_GOF_FULL_LOG_CC]				 	= cc;
					varValTable[VAR.b_GOF_FULL_LOG_SW_TEST]				= SW_Flag;
					varValTable[VAR.b_GOF_FULL_LOG_GRP_FLAG]			= GRP_Flag;     
					varValTable[VAR.b_GOF_FULL_LOG_REGRESS_LINE]		= Regress_Line_Flag;
					varValTable[VAR.b_GOF_FULL_LOG_BW_FLAG] 			= BW_Flag;
					break;
				case GUITYPE.GOF_WND_Normal:
					varValTable[VAR.d_GOF_WND_NORMAL_CC]				= cc;
					varValTable[VAR.b_GOF_WND_NORMAL_SW_TEST]			= SW_Flag;
					varValTable[VAR.b_GOF_WND_NORMAL_GRP_FLAG]			= GRP_Flag;     
					varValTable[VAR.b_GOF_WND_NORMAL_REGRESS_LINE]		= Regress_Line_Flag;
					varValTable[VAR.b_GOF_WND_NORMAL_BW_FLAG] 			= BW_Flag;
					break;
				case GUITYPE.GOF_WND_Lognormal:
					varValTable[VAR.d_GOF_WND_LOG_CC]					= cc;
					varValTable[VAR.b_GOF_WND_LOG_SW_TEST]				= SW_Flag;
					varValTable[VAR.b_GOF_WND_LOG_GRP_FLAG]				= GRP_Flag;     
					varValTable[VAR.b_GOF_WND_LOG_REGRESS_LINE]			= Regress_Line_Flag;
					varValTable[VAR.b_GOF_WND_LOG_BW_FLAG] 				= BW_Flag;
					break;
				case GUITYPE.GOF_WND_NROS_Normal:
					varValTable[VAR.d_GOF_WND_NROS_NORMAL_CC]			= cc;
					varValTable[VAR.b_GOF_WND_NROS_NORMAL_SW_TEST]		= SW_Flag;
					varValTable[VAR.b_GOF_WND_NROS_NORMAL_GRP_FLAG]		= GRP_Flag;     
					varValTable[VAR.b_GOF_WND_NROS_NORMAL_REGRESS_LINE]	= Regress_Line_Flag;
					varValTable[VAR.b_GOF_WND_NROS_NORMAL_BW_FLAG] 		= BW_Flag;
					break;
				case GUITYPE.GOF_WND_NROS_Lognormal:
					varValTable[VAR.d_GOF_WND_NROS_LOG_CC]				= cc;
					varValTable[VAR.b_GOF_WND_NROS_LOG_SW_TEST]			= SW_Flag;
					varValTable[VAR.b_GOF_WND_NROS_LOG_GRP_FLAG]		= GRP_Flag;     
					varValTable[VAR.b_GOF_WND_NROS_LOG_REGRESS_LINE]	= Regress_Line_Flag;
					varValTable[VAR.b_GOF_WND_NROS_LOG_BW_FLAG] 		= BW_Flag;
					break;
				case GUITYPE.GOF_WND_GROS_Normal:
					varValTable[VAR.d_GOF_WND_GROS_NORMAL_CC]			= cc;
					varValTable[VAR.b_GOF_WND_GROS_NORMAL_SW_TEST]		= SW_Flag;
					varValTable[VAR.b_GOF_WND_GROS_NORMAL_GRP_FLAG]		= GRP_Flag;     
					varValTable[VAR.b_GOF_WND_GROS_NORMAL_REGRESS_LINE]	= Regress_Line_Flag;
					varValTable[VAR.b_GOF_WND_GROS_NORMAL_BW_FLAG] 		= BW_Flag;
					break;
				case GUITYPE.GOF_WND_GROS_Lognormal:
					varValTable[VAR.d_GOF_WND_GROS_LOG_CC]				= cc;
					varValTable[VAR.b_GOF_WND_GROS_LOG_SW_TEST]			= SW_Flag;
					varValTable[VAR.b_GOF_WND_GROS_LOG_GRP_FLAG]		= GRP_Flag;     
					varValTable[VAR.b_GOF_WND_GROS_LOG_REGRESS_LINE]	= Regress_Line_Flag;
					varValTable[VAR.b_GOF_WND_GROS_LOG_BW_FLAG] 		= BW_Flag;
					break;
				case GUITYPE.GOF_WND_LROS_Normal:
					varValTable[VAR.d_GOF_WND_LROS_NORMAL_CC]			= cc;
					varValTable[VAR.b_GOF_WND_LROS_NORMAL_SW_TEST]		= SW_Flag;
					varValTable[VAR.b_GOF_WND_LROS_NORMAL_GRP_FLAG]		= GRP_Flag;     
					varValTable[VAR.b_GOF_WND_LROS_NORMAL_REGRESS_LINE]	= Regress_Line_Flag;
					varValTable[VAR.b_GOF_WND_LROS_NORMAL_BW_FLAG] 		= BW_Flag;
					break;
				case GUITYPE.GOF_WND_LROS_Lognormal:
					varValTable[VAR.d_GOF_WND_LROS_LOG_CC]				= cc;
					varValTable[VAR.b_GOF_WND_LROS_LOG_SW_TEST]			= SW_Flag;
					varValTable[VAR.b_GOF_WND_LROS_LOG_GRP_FLAG]		= GRP_Flag;     
					varValTable[VAR.b_GOF_WND_LROS_LOG_REGRESS_LINE]	= Regress_Line_Flag;
					varValTable[VAR.b_GOF_WND_LROS_LOG_BW_FLAG] 		= BW_Flag;
					break;
				case GUITYPE.GOF_WND_DL2_Normal:
					varValTable[VAR.d_GOF_WND_DL2_NORMAL_CC]			= cc;
					varValTable[VAR.b_GOF_WND_DL2_NORMAL_SW_TEST]		= SW_Flag;
					varValTable[VAR.b_GOF_WND_DL2_NORMAL_GRP_FLAG]		= GRP_Flag;     
					varValTable[VAR.b_GOF_WND_DL2_NORMAL_REGRESS_LINE]	= Regress_Line_Flag;
					varValTable[VAR.b_GOF_WND_DL2_NORMAL_BW_FLAG] 		= BW_Flag;
					break;
				case GUITYPE.GOF_WND_DL2_Lognormal:
					varValTable[VAR.d_GOF_WND_DL2_LOG_CC]				= cc;
					varValTable[VAR.b_GOF_WND_DL2_LOG_SW_TEST]			= SW_Flag;
					varValTable[VAR.b_GOF_WND_DL2_LOG_GRP_FLAG]			= GRP_Flag;     
					varValTable[VAR.b_GOF_WND_DL2_LOG_REGRESS_LINE]		= Regress_Line_Flag;
					varValTable[VAR.b_GOF_WND_DL2_LOG_BW_FLAG] 			= BW_Flag;
					break;
				// Not reached for a constructed form, because LoadCurrentState has the same cases
				// and throws first from the constructor for any other guiType.
				default:
					throw new Exception("This should never happen. Update the GUIBuilder enum!!! - Messg for developer only.");
			}
		}
		#endregion
		
		#region LoadCurrentState
		/// <summary>
		/// Loads the default values of the parameters used in the GOF test for the 
		/// current case.
		/// </summary>
		private void LoadCurrentState()
		{
			// Reads the five stored values for the current case; the (double) and (bool) casts
			// assume each key holds a value of that type.
			switch (guiType){
				case GUITYPE.GOF_FULL_Normal:
					cc				 	= (double)varValTable[VAR.d_GOF_FULL_NORMAL_CC];
					SW_Flag				= (bool)varValTable[VAR.b_GOF_FULL_NORMAL_SW_TEST];
					GRP_Flag			= (bool)varValTable[VAR.b_GOF_FULL_NORMAL_GRP_FLAG];
					Regress_Line_Flag	= (bool)varValTable[VAR.b_GOF_FULL_NORMAL_REGRESS_LINE];
					BW_Flag				= (bool)varValTable[VAR.b_GOF_FULL_NORMAL_BW_FLAG];
					break;
				case GUITYPE.GOF_FULL_Lognormal:
					cc				 	= (double)varValTable[VAR.d_GOF_FULL_LOG_CC];
					SW_Flag				= (bool)varValTable[VAR.b_GOF_FULL_LOG_SW_TEST];
					GRP_Flag			= (bool)varValTable[VAR.b_GOF_FULL_LOG_GRP_FLAG];     
					Regress_Line_Flag	= (bool)varValTable[VAR.b_GOF_FULL_LOG_REGRESS_LINE];
					BW_Flag 			= (bool)varValTable[VAR.b_GOF_FULL_LOG_BW_FLAG];
					break;
				case GUITYPE.GOF_WND_Normal:
					cc				 	= (double)varValTable[VAR.d_GOF_WND_NORMAL_CC];
					SW_Flag				= (bool)varValTable[VAR.b_GOF_WND_NORMAL_SW_TEST];
					GRP_Flag			= (bool)varValTable[VAR.b_GOF_WND_NORMAL_GRP_FLAG];     
					Regress_Line_Flag	= (bool)varValTable[VAR.b_GOF_WND_NORMAL_REGRESS_LINE];
					BW_Flag 			= (bool)varValTable[VAR.b_GOF_WND_NORMAL_BW_FLAG];
					break;
				case GUITYPE.GOF_WND_Lognormal:
					cc				 	= (double)varValTable[VAR.d_GOF_WND_LOG_CC];
					SW_Flag				= (bool)varValTable[VAR.b_GOF_WND_LOG_SW_TEST];
					GRP_Flag			= (bool)varValTable[VAR.b_GOF_WND_LOG_GRP_FLAG];     
					Regress_Line_Flag	= (bool)varValTable[VAR.b_GOF_WND_LOG_REGRESS_LINE];
					BW_Flag 			= (bool)varValTable[VAR.b_GOF_WND_LOG_BW_FLAG];
					break;
				case GUITYPE.GOF_WND_NROS_Normal:
					cc				 	= (double)varValTable[VAR.d_GOF_WND_NROS_NORMAL_CC];
					SW_Flag				= (bool)varValTable[VAR.b_GOF_WND_NROS_NORMAL_SW_TEST];
					GRP_Flag			= (bool)varValTable[VAR.b_GOF_WND_NROS_NORMAL_GRP_FLAG];     
					Regress_Line_Flag	= (bool)varValTable[VAR.b_GOF_WND_NROS_NORMAL_REGRESS_LINE];
					BW_Flag 			= (bool)varValTable[VAR.b_GOF_WND_NROS_NORMAL_BW_FLAG];
					break;
				case GUITYPE.GOF_WND_NROS_Lognormal:
					cc				 	= (double)varValTable[VAR.d_GOF_WND_NROS_LOG_CC];
					SW_Flag				= (bool)varValTable[VAR.b_GOF_WND_NROS_LOG_SW_TEST];
					GRP_Flag			= (bool)varValTable[VAR.b_GOF_WND_NROS_LOG_GRP_FLAG];     
					Regress_Line_Flag	= (bool)varValTable[VAR.b_GOF_WND_NROS_LOG_REGRESS_LINE];
					BW_Flag 			= (bool)varValTable[VAR.b_GOF_WND_NROS_LOG_BW_FLAG];
					break;
				case GUITYPE.GOF_WND_GROS_Normal:
					cc				 	= (double)varValTable[VAR.d_GOF_WND_GROS_NORMAL_CC];
					SW_Flag				= (bool)varValTable[VAR.b_GOF_WND_GROS_NORMAL_SW_TEST];
					GRP_Flag			= (bool)varValTable[VAR.b_GOF_WND_GROS_NORMAL_GRP_FLAG];     
					Regress_Line_Flag	= (bool)varValTable[VAR.b_GOF_WND_GROS_NORMAL_REGRESS_LINE];
					BW_Flag 			= (bool)varValTable[VAR.b_GOF_WND_GROS_NORMAL_BW_FLAG];
					break;
				case GUITYPE.GOF_WND_GROS_Lognormal:
					cc				 	= (double)varValTable[VAR.d_GOF_WND_GROS_LOG_CC];
					SW_Flag				= (bool)varValTable[VAR.b_GOF_WND_GROS_LOG_SW_TEST];
					GRP_Flag			= (bool)varValTable[VAR.b_GOF_WND_GROS_LOG_GRP_FLAG];     
					Regress_Line_Flag	= (bool)varValTable[VAR.b_GOF_WND_GROS_LOG_REGRESS_LINE];
					BW_Flag 			= (bool)varValTable[VAR.b_GOF_WND_GROS_LOG_BW_FLAG];
					break;
				case GUITYPE.GOF_WND_LROS_Normal:
					cc				 	= (double)varValTable[VAR.d_GOF_WND_LROS_NORMAL_CC];
					SW_Flag				= (bool)varValTable[VAR.b_GOF_WND_LROS_NORMAL_SW_TEST];
					GRP_Flag			= (bool)varValTable[VAR.b_GOF_WND_LROS_NORMAL_GRP_FLAG];     
					Regress_Line_Flag	= (bool)varValTable[VAR.b_GOF_WND_LROS_NORMAL_REGRESS_LINE];
					BW_Flag 			= (bool)varValTable[VAR.b_GOF_WND_LROS_NORMAL_BW_FLAG];
					break;											
				case GUITYPE.GOF_WND_LROS_Lognormal:
					cc				 	= (double)varValTable[VAR.d_GOF_WND_LROS_LOG_CC];
					SW_Flag				= (bool)varValTable[VAR.b_GOF_WND_LROS_LOG_SW_TEST];
					GRP_Flag			= (bool)varValTable[VAR.b_GOF_WND_LROS_LOG_GRP_FLAG];     
					Regress_Line_Flag	= (bool)varValTable[VAR.b_GOF_WND_LROS_LOG_REGRESS_LINE];
					BW_Flag 			= (bool)varValTable[VAR.b_GOF_WND_LROS_LOG_BW_FLAG];
					break;
				case GUITYPE.GOF_WND_DL2_Normal:
					cc				 	= (double)varValTable[VAR.d_GOF_WND_DL2_NORMAL_CC];
					SW_Flag				= (bool)varValTable[VAR.b_GOF_WND_DL2_NORMAL_SW_TEST];
					GRP_Flag			= (bool)varValTable[VAR.b_GOF_WND_DL2_NORMAL_GRP_FLAG];     
					Regress_Line_Flag	= (bool)varValTable[VAR.b_GOF_WND_DL2_NORMAL_REGRESS_LINE];
					BW_Flag 			= (bool)varValTable[VAR.b_GOF_WND_DL2_NORMAL_BW_FLAG];
					break;
				case GUITYPE.GOF_WND_DL2_Lognormal:
					cc				 	= (double)varValTable[VAR.d_GOF_WND_DL2_LOG_CC];
					SW_Flag				= (bool)varValTable[VAR.b_GOF_WND_DL2_LOG_SW_TEST];
					GRP_Flag			= (bool)varValTable[VAR.b_GOF_WND_DL2_LOG_GRP_FLAG];     
					Regress_Line_Flag	= (bool)varValTable[VAR.b_GOF_WND_DL2_LOG_REGRESS_LINE];
					BW_Flag 			= (bool)varValTable[VAR.b_GOF_WND_DL2_LOG_BW_FLAG];
					break;
				// Throws out of the constructor for any case not listed, including GUITYPE.NONE.
				default:
					throw new Exception("This should never happen. Update the GUIBuilder enum!!! - Messg for developer only.");
			}

			// Checking a radio button raises its CheckedChanged handler, which rewrites the field
			// tested here; for cc this snaps the value to one of three levels, e.g. a stored 0.975
			// matches neither test, checks the 95 % button and leaves cc at 0.95, which OK would
			// then save.
			if(cc == 0.90)   
				radioButton7.Checked=true;
			else if(cc == 0.99)  
				radioButton5.Checked=true;
			else 
				radioButton6.Checked=true;     

			// No button starts checked, so checking one raises a single handler per group, and it
			// sets the flag to the value just loaded; fields and buttons agree once the
			// constructor returns.
			if(SW_Flag == true)   
				radioButton1.Checked=true;
			else                  
				radioButton2.Checked=true;

			if(BW_Flag == true)   
				radioButtonBW.Checked=true;
			else                  
				radioButtonColorGradient.Checked=true;

			if(GRP_Flag == true)   
				radioButton4.Checked=true;
			else                   
				radioButton3.Checked=true;

			if(Regress_Line_Flag==true)   
				radioButtonDisplay.Checked=true;
			else           
				radioButtonNoSlopeline.Checked=true;				
		}
		#endregion
		
		/// <summary>
		/// Pairs with radioButton2_CheckedChanged: the Shapiro Wilk button maps to SW_Flag true and
		/// the Lilliefors button to false, the same mapping LoadCurrentState uses when it checks
		/// one of them.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			SW_Flag=true;		
		}
	
		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			SW_Flag=false;		
		}
	
		/// <summary>
		/// Individual Graphs maps to GRP_Flag false and Group Graphs to true, matching the test in
		/// LoadCurrentState.
		/// </summary>
		private void radioButton3_CheckedChanged(object sender, System.EventArgs e)
		{
			GRP_Flag = false;
		}

		private void radioButton4_CheckedChanged(object sender, System.EventArgs e)
		{
			GRP_Flag = true;
		}

		/// <summary>
		/// Both buttons of this pair read their own Checked state, so whichever of them raises the
		/// event, Regress_Line_Flag ends up true exactly when the Display button is checked.
		/// </summary>
		private void radioButtonNoSlopeline_CheckedChanged(object sender, System.EventArgs e)
		{
			Regress_Line_Flag = !(radioButtonNoSlopeline.Checked);
		}

		private void radioButtonDisplay_CheckedChanged(object sender, System.EventArgs e)
		{
			Regress_Line_Flag = radioButtonDisplay.Checked;
		}

		/// <summary>
		/// Color Gradient maps to BW_Flag false and the black-and-white export button to true,
		/// matching the test in LoadCurrentState.
		/// </summary>
		private void radioButtonColorGradient_CheckedChanged(object sender, System.EventArgs e)
		{
			BW_Flag = false;
		}

		private void radioButtonBW_CheckedChanged(object sender, System.EventArgs e)
		{
			BW_Flag = true;
		}

		/// <summary>
		/// The three confidence buttons set cc to fixed levels: 90 % gives 0.90, 95 % gives 0.95
		/// and 99 % gives 0.99; these are the only values cc takes after construction.
		/// </summary>
		private void radioButton7_CheckedChanged(object sender, System.EventArgs e)
		{
			cc = 0.90;
		}

		private void radioButton6_CheckedChanged(object sender, System.EventArgs e)
		{
			cc = 0.95;
		}

		private void radioButton5_CheckedChanged(object sender, System.EventArgs e)
		{
			cc = 0.99;		
		}
	}
}
