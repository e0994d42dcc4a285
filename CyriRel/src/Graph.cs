using System;
using System.Windows.Forms;
using BlockA;

namespace CyriRel
{
	/// <summary>
	/// MDI child window that holds one chart, as Output holds one table. The chart helpers
	/// (GraphF, CQQ, CTrendPlot, CTimeSeries) draw into Chart1; loading and saving go through
	/// BlockA.GraphIOHelper. ToString gives the file name that the navigation list shows.
	/// </summary>
	public class Graph : System.Windows.Forms.Form
	{
		public SysaVo.ChartFX.Chart Chart1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuClose;
		private System.Windows.Forms.MenuItem menuSaveBar;
		private System.Windows.Forms.MenuItem menuSave;
		private System.Windows.Forms.MenuItem menuSaveAs;

		/// <summary>
		/// Made in the constructor, after InitializeComponent has built Chart1.
		/// </summary>
		private GraphIOHelper gioh;

		public Graph()
		{
			InitializeComponent();

			this.gioh = new GraphIOHelper(this.Chart1);
		}

		/// <summary>
		/// The window title changes only when the load succeeds.
		/// </summary>
		public bool GraphLoadFile(string fileName)
		{
			bool retValue = this.gioh.GraphLoadFile(fileName);
			if (retValue == true)
				this.Text = gioh.FileName;
			return retValue;
		}

		public void SetFileName(string filename)
		{
			this.gioh.FileName = filename;
			this.Text = filename;
		}

		/// <summary>
		/// This text is what the parent's list view shows for this window.
		/// </summary>
		public override string ToString()
		{
			return this.gioh.GetJustFileName();
		}

		/// <summary>
		/// After a save under a new name, the title and this window's navigation entry show it.
		/// </summary>
		private void UpdateGraphFilenameViews()
		{
			this.Text = this.gioh.FileName;
			CyriRelForm pbf = this.MdiParent as CyriRelForm;
			if (pbf == null)
				return;
			foreach (ListViewItem lvi in pbf.listView1.Items)
			{
				if (lvi.Tag == this)
				{
					lvi.Text = this.ToString();
					break;
				}
			}
		}

		private void InitializeComponent()
		{
			this.Chart1 = new SysaVo.ChartFX.Chart();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuClose = new System.Windows.Forms.MenuItem();
			this.menuSaveBar = new System.Windows.Forms.MenuItem();
			this.menuSave = new System.Windows.Forms.MenuItem();
			this.menuSaveAs = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// Chart1
			// 
			this.Chart1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Chart1.Location = new System.Drawing.Point(0, 0);
			this.Chart1.Name = "Chart1";
			this.Chart1.Size = new System.Drawing.Size(792, 553);
			this.Chart1.TabIndex = 0;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuFile});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuClose,
			this.menuSaveBar,
			this.menuSave,
			this.menuSaveAs});
			this.menuFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.menuFile.Text = "File";
			// 
			// menuClose
			// 
			this.menuClose.Index = 0;
			this.menuClose.MergeOrder = 8;
			this.menuClose.Text = "Close";
			this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
			// 
			// menuSaveBar
			// 
			this.menuSaveBar.Index = 1;
			this.menuSaveBar.MergeOrder = 9;
			this.menuSaveBar.Text = "-";
			// 
			// menuSave
			// 
			this.menuSave.Index = 2;
			this.menuSave.MergeOrder = 10;
			this.menuSave.Text = "Save";
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			// 
			// menuSaveAs
			// 
			this.menuSaveAs.Index = 3;
			this.menuSaveAs.MergeOrder = 11;
			this.menuSaveAs.Text = "Save As ...";
			this.menuSaveAs.Click += new System.EventHandler(this.menuSaveAs_Click);
			// 
			// Graph
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 553);
			this.Controls.Add(this.Chart1);
			this.Menu = this.mainMenu1;
			this.Name = "Graph";
			this.Text = "Graph";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closed += new System.EventHandler(this.Graph_Closed);
			this.ResumeLayout(false);
		}

		private void menuClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuSave_Click(object sender, System.EventArgs e)
		{
			if (gioh.GraphSaveFile() == true)
			{
				UpdateGraphFilenameViews();
			}
		}

		private void menuSaveAs_Click(object sender, System.EventArgs e)
		{
			if (gioh.GraphSaveAsFileDialog() == true)
			{
				UpdateGraphFilenameViews();
			}
		}

		/// <summary>
		/// Logs the chart engine's refusal of a graph job run from a child of the main window, and takes
		/// the graph windows that were made for it and never shown out of the main window and its
		/// navigation list.
		/// </summary>
		internal static void Refused(Form child, Exception ex)
		{
			LogMessage.LogError(ex.Message);
			CyriRelForm pbf = child.MdiParent as CyriRelForm;
			if (pbf == null)
				return;
			foreach (Form form in pbf.MdiChildren)
			{
				if (form is Graph && !form.Visible)
				{
					((Graph)form).Graph_Closed(form, EventArgs.Empty);
					form.Dispose();
				}
			}
		}

		/// <summary>
		/// Takes this graph's entry out of the navigation list, so the list holds only open windows.
		/// </summary>
		private void Graph_Closed(object sender, System.EventArgs e)
		{
			CyriRelForm pbf = this.MdiParent as CyriRelForm;
			if (pbf != null)
			{
				foreach (ListViewItem lvi in pbf.listView1.Items)
				{
					if (lvi.Tag == this)
					{
						pbf.listView1.Items.Remove(lvi);
						break;
					}
				}
			}
			LogMessage.LogInformation( gioh.FileName + " closed!" );
		}
	}
}
