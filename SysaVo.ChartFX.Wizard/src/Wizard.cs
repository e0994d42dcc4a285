/*
 * Runs a multi-page chart wizard form: page types come from an XML configuration in the install
 * directory, merged with any per-extension XML files, and each page is built on demand, shown
 * above the shared buttons, and given the one shared chart. Back, Next, Finish and the step tabs
 * all call the current page's Apply before switching; for pages flagged DynamicPath, Apply can
 * insert further pages and chooses the next index, with -1 ending the wizard. Pages flagged
 * PostProcess register a processor, and these run in registration order when the wizard finishes.
 * LoadConfigFile creates the chart, so it must run before LoadCurrentChart, ExportSelectedChart or
 * the form's load. A registry helper supplies the install path and a show flag, and PageInfo keeps
 * each page's cached control, state and processor.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using System.IO;
using SysaVo.ChartFX.Extensions;

namespace SysaVo.ChartFX.Wizard
{
	/// <summary>
	/// Wizard form.
	///
	/// All wizard logic is contained in pages implemented in the form of controls. Wizard can operate
	/// with any set of pages.
	/// </summary>
	public sealed class Wizard : Form
	{
		private Button m_btnFinish;
		private Button m_btnNext;
		private Button m_btnBack;
		private Button m_btnCancel;
		private string			m_strBasePath;
		private string			m_strWizardPath;
		private PageInfo.PageCollection	m_dPageInfos;
		private int				m_iPageIndex;
		/// <summary>
		/// Supplies colors, font, page location and the chrome drawn around each page, and is told
		/// about page switches and resizes.
		/// </summary>
		private IWizardPainter	m_wizardPainter;
		/// <summary>
		/// The control currently placed on the form. ActivatePage falls back to it as the previous
		/// control when no previous PageInfo is given.
		/// </summary>
		private Control			m_Control;
		private IWizardPage		m_wizardPage; // current wizard page
		private WizardFlags		m_enumWizardFlags;
		private XmlDocument		m_xmlDoc;

		private Chart			m_Chart;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Built as one ".Name" part for each chart extension and appended by GetUniquePageName, so
		/// each set of extensions gives distinct page names.
		/// </summary>
		private string			m_strPageSuffix = String.Empty;

		// summary information about current chart
		private bool			m_bFirstStep = true;
		private bool			m_bNextButtonStatus = true;
		/// <summary>
		/// After LoadCurrentChart this holds a copy of the chart as first loaded, which
		/// RestoreChart imports again.
		/// </summary>
		private MemoryStream	m_streamChart = null;
		private MemoryStream	m_streamChartData = null;
		private string			m_strDesignTimeData = null;
		private Image			m_imageChart = null;
		private bool				m_bChart2D = true;
		private string			m_strChartGallery = "Bar";
		private bool				m_bShowNumbers = false;

		private ImageTabControl	m_tabControl;
		private bool			m_bLoadCompleted = false;

		private DistributedPaint	m_distPaint;

		private ResourceSet		m_resources;

		private ArrayList		m_postProcessList;

		private Type			m_wizardControlType;

		/// <summary>
		/// Combined into the chart's FileMask on export only; its value is not interpreted here.
		/// </summary>
		private const FileMask	ExportFileMask = (FileMask)0x10000;
		private const PaintFlags	PanePaintFlags = (PaintFlags)132;
    
		public Wizard()
		{
			InitializeComponent();

			// DestroyInactive makes ActivatePage dispose a page control once it is left, so that
			// page is rebuilt the next time it is shown.
			Flags = WizardFlags.DestroyInactive;

			m_dPageInfos = new PageInfo.PageCollection();
			SetStyle(ControlStyles.DoubleBuffer|ControlStyles.AllPaintingInWmPaint|ControlStyles.UserPaint|ControlStyles.ResizeRedraw, true);

			//these are base for later existing
			m_strBasePath = WizardSystemHelper.GetInstallPath("");
			m_strWizardPath = Path.Combine(m_strBasePath, "Wizard");

			m_xmlDoc = new XmlDocument();
			// No resolver means the loader does not fetch external resources such as referenced
			// DTDs.
			m_xmlDoc.XmlResolver = null;
			m_xmlDoc.Load(Path.Combine(m_strWizardPath, "ChartFX.Wizard.Config.xml"));

			// it will be reset if Painter repository specified in XML
			String strResource = "ChartFX.Wizard.Painter.resources";

			// An optional WizardConfig/PainterResource element replaces the default painter
			// resource file name.
			XmlNode wizChartFX = m_xmlDoc.DocumentElement["WizardConfig"];
			if (wizChartFX != null)
			{
				XmlNode wizPainter = wizChartFX["PainterResource"];
				if (wizPainter != null)
					strResource = wizPainter.InnerText;
			}

			m_resources = new ResourceSet(Path.Combine(m_strWizardPath, strResource));
			m_wizardPainter = new WizardChromePainter(m_resources);

			BackColor = m_wizardPainter.BackColor;

			m_Chart = null;

			m_wizardControlType = typeof(Chart);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();

				// resources
				if (m_wizardPainter != null)
					m_wizardPainter.Dispose();
				// The chart preview image and both chart streams are owned by the form and
				// released with it.
				if (m_imageChart != null)
					m_imageChart.Dispose();
				if (m_streamChart != null)
					m_streamChart.Close();
				if (m_streamChartData != null)
					m_streamChartData.Close();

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Wizard));
			this.m_btnFinish = new System.Windows.Forms.Button();
			this.m_btnNext = new System.Windows.Forms.Button();
			this.m_btnBack = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// m_btnFinish
			//
			this.m_btnFinish.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnFinish.Location = new System.Drawing.Point(446, 431);
			this.m_btnFinish.Name = "m_btnFinish";
			this.m_btnFinish.Size = new System.Drawing.Size(96, 24);
			this.m_btnFinish.TabIndex = 0;
			this.m_btnFinish.Text = "&Finish";
			this.m_btnFinish.Click += new System.EventHandler(OnFinishClick);
			//
			// m_btnNext
			//
			this.m_btnNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnNext.Location = new System.Drawing.Point(329, 431);
			this.m_btnNext.Name = "m_btnNext";
			this.m_btnNext.Size = new System.Drawing.Size(96, 24);
			this.m_btnNext.TabIndex = 1;
			this.m_btnNext.Text = "&Next >";
			this.m_btnNext.Click += new System.EventHandler(OnNextClick);
			//
			// m_btnBack
			//
			this.m_btnBack.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_btnBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnBack.Location = new System.Drawing.Point(221, 431);
			this.m_btnBack.Name = "m_btnBack";
			this.m_btnBack.Size = new System.Drawing.Size(96, 24);
			this.m_btnBack.TabIndex = 2;
			this.m_btnBack.Text = "< &Back";
			this.m_btnBack.Click += new System.EventHandler(OnBackClick);
			//
			// m_btnCancel
			//
			this.m_btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnCancel.Location = new System.Drawing.Point(60, 430);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(96, 24);
			this.m_btnCancel.TabIndex = 3;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.Click += new System.EventHandler(OnCancelClick);
			//
			// Wizard
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(552, 463);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_btnCancel,
																		  this.m_btnBack,
																		  this.m_btnNext,
																		  this.m_btnFinish});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(560, 497);
			this.Name = "Wizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Chart FX for .NET Wizard";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shows or hides the step tabs at the left side of the wizard.
		/// </summary>
		public bool ShowNumbers
		{
			get { return m_bShowNumbers; }
			set { m_bShowNumbers = value; }
		}

		///
		/// BottomGap - wizards may share common controls Next,Prev,Cancel,Finish. These shared controls
		/// Should be in the bottom of the form. BottomGap says what is height of an area below
		/// user controls and above shared controls.
		public int BottomGap
		{
			// Height includes the title bar and borders: with the 497-pixel minimum height and the
			// Finish button at 431, this gives 66.
			get { return Height - m_btnFinish.Location.Y; }
		}

		/// <summary>
		/// Get an object from resources by its name.
		/// </summary>
		public Object GetPageResource(string name)
		{
			// The second argument makes the lookup ignore case.
			return m_resources.GetObject(name, true);
		}

		public String GetPageString(String name)
		{
			return m_resources.GetString(name, true);
		}

		/// <summary>
		/// Use this property to save state information between page invokations in multi-page mode.
		/// </summary>
		public Object CurrentState
		{
			// State is kept per page, so it follows m_iPageIndex; PostProcess moves that index so
			// each processor sees the state of its own page.
			get { return m_dPageInfos[m_iPageIndex].state; }
			set { m_dPageInfos[m_iPageIndex].state = value; }
		}

		/// <summary>
		/// Wizard configuration element for the page order
		/// </summary>
		public XmlElement Order
		{
			// Its child elements list the pages in order; LoadPageNodes reads them after extension
			// files have been merged.
			get { return m_xmlDoc.DocumentElement["SysaVo.ChartFX.WizardOrder"]; }
		}

		/// <summary>
		/// The document element for the wizard XML file
		/// </summary>
		public XmlElement DocumentElement
		{
			get { return m_xmlDoc.DocumentElement;}
		}

		/// <summary>
		/// Base path - the path to the ChartFX
		/// </summary>
		public string BasePath
		{
			get { return m_strBasePath; }
		}
	
		/// <summary>
		/// Wizard path - the directory to the wizard
		/// </summary>
		public string WizardPath
		{
			get { return m_strWizardPath; }
		}

		/// <summary>
		/// True by default.
		/// </summary>
		public bool ShowWizardNext
		{
			get { return m_bNextButtonStatus; }
			// Unlike ShowNextFlag, this also sets the first-step flag to the same value.
			set { m_bNextButtonStatus = value; m_bFirstStep = m_bNextButtonStatus; }
		}

		internal bool ShowNextFlag
		{ set { m_bNextButtonStatus = value;} }

		internal bool NextButtonEnabled
		{
			get {return m_btnNext.Enabled;}
			set {m_btnNext.Enabled = value;}
		}

		public string InitDataString
		{
			get { return m_Chart.DesignTimeData; }
		}

		public bool CurrentEntryChart2D
		{ get { return m_bChart2D; } }

		public string CurrentEntryChartGallery
		{ get { return m_strChartGallery; } }

		public Image CurrentEntryChart
		{ get { return m_imageChart; } }

		public WizardFlags Flags
		{
			set { m_enumWizardFlags = value; }
			get { return m_enumWizardFlags; }
		}

		/// <summary>
		/// Loads the configuration file
		/// </summary>
		///
		public void LoadConfigFile(string assembly, string type)
		{
			// With no assembly name the chart type stays Chart; otherwise the type is looked up by
			// name in the loaded assembly.
			if (assembly != null)
			{
				Assembly chartAssembly = Assembly.Load(assembly);

				if (chartAssembly != null)
					m_wizardControlType = chartAssembly.GetType(type);
			}

			CreateChart();
		}

		public void LoadCurrentChart(MemoryStream stream, string strInitData)
		{
			if (stream != null)
			{
				m_streamChart = new MemoryStream();

				// Rewinding first means the same stream can be passed again and imported from its
				// start.
				stream.Seek(0, SeekOrigin.Begin); // so the operation can be repeated
				// The chart is given a fixed 400 by 300 size before import, which also sizes the
				// fallback bitmap preview in ChartPicture.
				m_Chart.Size = new Size(400, 300);
				m_Chart.Import(SysaVo.ChartFX.FileFormat.Auto, stream);

				// The 3D flag and gallery name are captured here for the CurrentEntry properties,
				// before any page changes the chart.
				m_bChart2D = !m_Chart.Chart3D;
				m_strChartGallery = m_Chart.Gallery.ToString();

				m_strDesignTimeData = strInitData;

				// The metafile export serves only as the preview image. The temporary stream is
				// closed after the picture has been built from it.
				m_Chart.Export(SysaVo.ChartFX.FileFormat.MetaFile, m_streamChart);
				m_streamChart.Seek(0, SeekOrigin.Begin);

				m_imageChart = ChartPicture(m_Chart, m_streamChart);
				m_streamChart.Close();

				// MemoryStream.WriteTo copies the caller's whole buffer whatever its position; the
				// caller's stream is then closed, so ownership passes to this method.
				m_streamChart = new MemoryStream();
				stream.WriteTo(m_streamChart);
				stream.Close();

				m_streamChart.Seek(0, SeekOrigin.Begin);
			}
		}

		/// <summary>
		/// The page color is cleared before export, and the returned stream is left positioned
		/// after the written data, so a reader must seek to the start first.
		/// </summary>
		public MemoryStream ExportSelectedChart()
		{
			m_Chart.PageColor = Color.Empty;
			MemoryStream stream = new MemoryStream();
			m_Chart.FileMask = m_Chart.FileMask | ExportFileMask;
			m_Chart.Export(SysaVo.ChartFX.FileFormat.Auto, stream);
			return stream;
		}


		internal int InsertPage(int index, Type pageType)
		{
			m_dPageInfos.InsertPage(index, new PageInfo(pageType, "", null));
			// The inserted page has an empty title and no configuration element; the index given
			// is returned unchanged.
			return index;
		}

		internal int AddPage(Type pageType, String title, XmlElement xml)
		{
			m_dPageInfos.AddPage(new PageInfo(pageType, title, xml));
			return m_dPageInfos.Count - 1;
		}

		internal Chart CreateChart()
		{
			// Only a public parameterless constructor is used; if there is none, or the instance
			// is not a Chart, m_Chart ends up null.
			ConstructorInfo constructor = m_wizardControlType.GetConstructor(new Type[0]);
			if (constructor == null)
				return null;
			m_Chart = constructor.Invoke(new Object[0]) as Chart;
			return m_Chart;
		}

		/// <summary>
		/// The picture of a chart from its metafile export. Where GDI+ records no metafile (Mono)
		/// the export is empty, and the chart is drawn into a bitmap instead.
		/// </summary>
		internal static Image ChartPicture(Chart chart, MemoryStream export)
		{
			if (export.Length != 0)
				return new Metafile(export);
			// Bitmap rejects a zero width or height, so each side is held at one pixel or more.
			Bitmap bitmap = new Bitmap(Math.Max(chart.Width, 1), Math.Max(chart.Height, 1));
			using (Graphics g = Graphics.FromImage(bitmap))
				chart.Paint(g, new Rectangle(Point.Empty, bitmap.Size), PanePaintFlags);
			return bitmap;
		}

		internal void RestoreChart()
		{
			// Needs LoadCurrentChart to have run with a stream, since that is what creates
			// m_streamChart; the saved design-time data is put back as well.
			m_streamChart.Seek(0, SeekOrigin.Begin);
			m_Chart.Import(SysaVo.ChartFX.FileFormat.Auto, m_streamChart);
			m_Chart.DesignTimeData = m_strDesignTimeData;
		}

		/// <summary>
		/// Merges the extension configurations and adds the configured pages, once.
		/// </summary>
		private void InitConfigurablePages()
		{
			if (m_bLoadCompleted == true)
				return;

			// Extensions are merged first so that pages they add to the order element are listed
			// as well.
			ProcessExternalExtensions();
			LoadPageNodes (m_dPageInfos, Order.ChildNodes, null);

			m_bLoadCompleted = true;
		}

		internal void LoadPageNodes(PageInfo.PageCollection infos, XmlNodeList list, XmlNode anchor)
		{
			if (list == null)
				return;
			if (anchor == null)
				anchor = m_xmlDoc.FirstChild;

			XmlNode lookFor;

			String strType, strTitle;
			Assembly assemblyList, assemblyWizard = this.GetType().Assembly;

			foreach (XmlNode node in list)
			{					
				// Comments, whitespace and nodes lacking a Type attribute are skipped; Title
				// defaults to empty.
				if (node == null || node.NodeType != XmlNodeType.Element ) continue;

				lookFor = node.Attributes.GetNamedItem("Type");
				if (lookFor == null) continue;

				strType = lookFor.Value;

				lookFor = node.Attributes.GetNamedItem("Title");
				strTitle = "";
				if (lookFor != null)
					strTitle = lookFor.Value;

				assemblyList = assemblyWizard;
				lookFor = node.Attributes.GetNamedItem("Assembly");
				// An Assembly attribute loads the page type from that assembly; without it the
				// type is taken from the wizard's own assembly.
				if (lookFor != null)
					assemblyList = Assembly.Load(lookFor.Value);

				Type t = assemblyList.GetType(strType);
				// The page's configuration is the first element under the document root whose name
				// equals the Type string.
				infos.AddPage(new PageInfo(t, strTitle, m_xmlDoc.DocumentElement[strType]));
			}
		}

		/// <summary>
		/// this function loads the wizard XML file of every extension of the current chart
		/// and merges its nodes into the wizard configuration. The attribute "MergeMode"
		/// of an extension node may be "Delete" or "Replace"; otherwise the nodes are merged
		/// recursively or appended.
		/// </summary>
		void ProcessExternalExtensions()
		{
			if (m_Chart == null)
				return;

			IEnumerable extensionsList = m_Chart.Extensions;
			m_strPageSuffix = String.Empty;

			IExtensionX extension;

			XmlDocument xmlExtDoc;
			String strName, strPath;
			foreach (Object o in extensionsList)
			{
				extension = o as IExtensionX;
				if (extension == null)
					continue;

				xmlExtDoc = new XmlDocument();
				xmlExtDoc.XmlResolver = null;
				strName = extension.ExtensionInfo.Name;
				// The suffix is added before the file is loaded, so an extension with no wizard
				// file still changes page names.
				m_strPageSuffix += "."+strName;
				strPath = String.Format("ChartFX.{0}.Wizard.xml", strName);
				// Any failure to read or parse the file, including a missing file, skips that
				// extension.
				try
				{
					xmlExtDoc.Load(Path.Combine(m_strWizardPath, strPath));
				}
				catch
				{
					// no wizard configuration for this extension
					continue;
				}

				FindChildNode(m_xmlDoc.FirstChild, xmlExtDoc.FirstChild);
			}
		}

		/// <summary>
		/// Merges the children of extNode into baseNode. A base child matches when it has the same
		/// name and every extension attribute other than MergeMode is absent from it or has the
		/// same value; the first such child is used.
		/// </summary>
		void FindChildNode(XmlNode baseNode, XmlNode extNode)
		{
			String mergeMode, name;
			XmlNode foundNode;
			XmlAttributeCollection attrExt;

			foreach (XmlNode node in extNode)
			{
				if (node == null || node.NodeType != XmlNodeType.Element)
					continue;

				mergeMode = null;
				name = node.Name;
				foundNode = null;

				attrExt = node.Attributes;
				foreach (XmlNode childBase in baseNode) // find the node to merge (a);
				{
					if (childBase.NodeType == XmlNodeType.Element && childBase.Name == name)
					{
						// compare all attributes except MergeMode
						bool bFound = true;
						foreach (XmlAttribute attr in attrExt)
						{
							String strName = attr.Name;
							// MergeMode is read only while comparing against a base child of the
							// same name, so with no such child it stays null and the default
							// branch runs.
							if (strName == "MergeMode")
							{
								mergeMode = attr.Value;
								continue;
							}
							else
							{
								XmlNode attrBase = childBase.Attributes.GetNamedItem(strName);
								if (attrBase != null && attrBase.Value != attr.Value)
								{
									bFound = false;
									break;
								}

							}
						}

						if (bFound)
						{
							foundNode = childBase;
							break;
						}
					}
				}

				// process according merge mode
				switch (mergeMode)
				{
					case "Delete":
					// delete main node (b) if node is found;
					if (foundNode == null)
						continue;
					baseNode.RemoveChild(foundNode);
					break;

					case "Replace":
					// replace main node (c) if node is found;
					if (foundNode == null)
						continue;
					// Nodes must be imported into the configuration document before they can be
					// placed in its tree.
					XmlNode newNode = m_xmlDoc.ImportNode(node, true);
					baseNode.ReplaceChild(newNode, foundNode);
					break;
					
					default:
					// A matched node is merged into recursively; an unmatched one is copied and
					// appended with all its children. For example, an extension order element
					// whose name and attributes match the base one has its page entries merged
					// into or appended to the base list.
					if (foundNode != null)
						FindChildNode(foundNode, node);
					else
					{
						XmlNode appendedNode = m_xmlDoc.ImportNode(node, true);
						baseNode.AppendChild(appendedNode);
					}

					break;
				}
			}
		}

		public DistributedPaint DistributedPaint
		{
			get { return m_distPaint; }
			set { m_distPaint = value; }
		}

			
		internal void ClearPageState()
		{
		}

		//
		// show first wizard page before the main loop starts
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Pages are read only on the first load; the first page is then shown before the step
			// tabs are built.
			InitConfigurablePages();
			ApplyPage(0);
			if (m_bShowNumbers == true)
			{
				m_tabControl = new ImageTabControl ();
				m_tabControl.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left;
				m_tabControl.Size = new Size (55, 300);
				// Centers the tabs vertically: a client height of 463, four pages and 30-pixel
				// tabs give a top of (463 - 150) / 2 = 156.
				m_tabControl.Location = new Point (1, (ClientRectangle.Height - (m_dPageInfos.Count+ 1)*m_tabControl.TabHeight)/2);
				m_tabControl.Steps = m_dPageInfos.Count;
				m_tabControl.TabChanged += new EventHandler (OnListBoxSelChange);

				Controls.Add(m_tabControl);
			}
			else 
			{
				if (m_tabControl != null)
				{
					Controls.Remove(m_tabControl);
					m_tabControl.Dispose();
					m_tabControl = null;
				}

			}
		}
	
		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle client = ClientRectangle;
			// The painter covers only the area above the shared buttons and shows the current
			// page's title.
			client.Height = m_btnFinish.Location.Y;

			m_wizardPainter.Paint (e, client, m_dPageInfos[m_iPageIndex].Title);

			if (m_distPaint != null)
				m_distPaint.Paint (e.Graphics, this);
		}

		internal IWizardPage ActivatePage(PageInfo nextPage, PageInfo currentPage)
		{
			// get new page
			if (m_distPaint != null)
				m_distPaint.Invalidate (this, false);
			m_distPaint = null;

			IWizardPage nextWizardPage;

			Control previousControl = (currentPage != null) ? currentPage.pageControl : null;
			if(previousControl == null)
				previousControl = m_Control;

			Size previousSize = (previousControl == null) ? new Size(0, 0) : previousControl.Size;

			m_Control = nextPage.pageControl;
			if(m_Control == null)
			{
				// creating new control
				ConstructorInfo controlType = nextPage.PageType.GetConstructor(Type.EmptyTypes);
				// New pages are built with their parameterless constructor and get the shared
				// chart before PrepareDependencies and Load are called.
				nextWizardPage = (IWizardPage)controlType.Invoke(null);
				nextWizardPage.Chart = m_Chart;
			
				IWizardCompiler preload = nextWizardPage as IWizardCompiler;
				if(preload != null)
					preload.PrepareDependencies(this, nextPage);

				nextWizardPage.Load(this, nextPage);
				if (nextWizardPage is Control)
				{
					m_Control = nextWizardPage as Control;

					// Only pages that are controls are cached in their PageInfo and styled; a
					// later visit reuses the cached control unless it was destroyed.
					nextPage.pageControl = m_Control;
					m_Control.Font = m_wizardPainter.Font;
					m_Control.ForeColor = m_wizardPainter.ForeColor;
					m_Control.BackColor = m_wizardPainter.PageColor;
					// position it to the top
					m_Control.Location = m_wizardPainter.PageLocation;
					// stretch it well
					m_Control.Size = new Size(Width-m_wizardPainter.PageLocation.X-16, Height-32-m_wizardPainter.PageLocation.Y-BottomGap);

					if ((m_enumWizardFlags & WizardFlags.Themed) != 0)
					{
						Themes.ProcessControl(m_Control);
						IWizardPageThemed wizardPageThemed = nextWizardPage as IWizardPageThemed;
						if (wizardPageThemed != null)
							wizardPageThemed.OnThemed();
					}
			
				}
			
			}
			else
			{
				// A cached control is reused as is; only the chart is assigned again and it is
				// made visible.
				nextWizardPage = m_Control as IWizardPage;
				nextWizardPage.Chart = m_Chart;
				m_Control.Visible = true;
			}

	
			// replace the control in Form
			if(previousControl != null)
			{
				// The painter hears of the new page before the old control is hidden and taken off
				// the form.
				m_wizardPainter.NewPage (this, nextWizardPage);

				previousControl.Visible = false;
				Controls.Remove(previousControl);
				if((m_enumWizardFlags & WizardFlags.DestroyInactive) != 0) 
				{
					previousControl.Dispose();
					// Clearing the cached control makes the next visit to that page construct it
					// again.
					currentPage.pageControl = null;
				}
			}

			// The painter is told of a resize only when the new page's size differs; with no
			// previous control the old size counts as zero.
			if(previousSize != m_Control.Size)
				m_wizardPainter.Resize (this, m_Control);

			// Anchoring on all sides makes the page grow and shrink with the form.
			m_Control.Anchor = AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Bottom;
			Controls.Add(m_Control);

			if (m_distPaint != null)
				m_distPaint.HookPaint (m_Control, true);

			return nextWizardPage;
		}

		private void ApplyPage(int iPage)
		{
			// The previous index is saved before m_iPageIndex changes; on the first call there is
			// no current page, so no previous PageInfo is passed.
			int iPrevIndex = m_iPageIndex;
			PageInfo nextPage = m_dPageInfos[iPage];
			m_iPageIndex = iPage;

			m_wizardPage = ActivatePage(m_dPageInfos[iPage], m_wizardPage != null ? m_dPageInfos[iPrevIndex] : null);
			WizardPageFlags flags = m_wizardPage.Flags;

				m_btnBack.Enabled   = (iPage != 0);
				// Next is disabled on a page flagged Last, and on the final page unless the page
				// chooses its path at run time: with three pages and no DynamicPath, index 2
				// disables it.
				m_btnNext.Enabled   = (flags & WizardPageFlags.Last) == 0 &&
									 ((flags & WizardPageFlags.DynamicPath) != 0 || iPage < m_dPageInfos.Count - 1);
			if (m_tabControl != null)
				m_tabControl.ActivePage = iPage;
		}

		private void OnNextClick(object s, EventArgs e)
		{
			// get page index to go. the pages can specify their sort order.
			// note that its not index in m_dPageInfos.
			int iNextIndex;
			PageInfo page = m_dPageInfos[m_iPageIndex];

			//if invoked dynamically, perform cleanup first
			if((m_wizardPage.Flags & WizardPageFlags.DynamicPath) != 0)
			{
				// Pages this page inserted last time are removed before Apply runs, so returning
				// to it and pressing Next again does not leave duplicates.
				if(page.dynamicPageCount != 0) // cleanup
					m_dPageInfos.RemovePages(m_iPageIndex+1, page.dynamicPageCount);
				int pageCount = m_dPageInfos.Count;

				/* processing */
				iNextIndex = m_wizardPage.Apply(this, m_iPageIndex);
				RegisterPostProcess();
				if(iNextIndex == -1)
				{
					PostProcess();
					DialogResult = DialogResult.OK;
					return;
				}

				// update page count
				page.dynamicPageCount = m_dPageInfos.Count - pageCount;
			}
			else
			{
				iNextIndex = m_wizardPage.Apply(this, m_iPageIndex);
				RegisterPostProcess();
			}

			ApplyPage(iNextIndex);
		}


		private void OnBackClick(object s, EventArgs e)
		{
			// The page keeps its edits through Apply, but its returned index is ignored and the
			// wizard always steps back by one.
			m_wizardPage.Apply(this, m_iPageIndex);

			ApplyPage(m_iPageIndex-1);
		}

		private void OnCancelClick(object s, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void PostProcess()
		{
			if (m_postProcessList != null)
			{
				// The current page is cleared before the processors run, and m_iPageIndex is moved
				// to each registered page so CurrentState refers to that page.
				m_wizardPage = null;

				foreach (int index in m_postProcessList)
				{
					m_iPageIndex = index;
					PageInfo page = m_dPageInfos[index];
					page.postProcessor.Apply(this);
				}
			}
		}

		private void OnFinishClick(object s, EventArgs e)
		{
			// The current page is applied and registered for post-processing like on Next, then
			// all registered processors run and setting DialogResult closes a modal form.
			m_wizardPage.Apply(this, m_iPageIndex);
 
			RegisterPostProcess();
			PostProcess();

			DialogResult = DialogResult.OK;
		}

		public IWizardPainter Painter
		{
			get { return m_wizardPainter; }
		}

		public void PaintChartInPane(Graphics g, Control pane)
		{
			Rectangle rect = pane.ClientRectangle;
			// Leaves a 10-pixel margin on every side: a 200 by 150 pane draws the chart at (10,
			// 10) in 180 by 130.
			rect.Inflate(-10, -10);
			
			m_Chart.Size = rect.Size;
			m_Chart.UpdateSizeNow();
			m_Chart.PageColor = pane.BackColor;
			m_Chart.Paint(g, rect, PanePaintFlags);
			// The pane color is used only while painting; afterwards the page color is set to
			// white.
			m_Chart.PageColor = Color.White;
		}

		//
		// event sent from control ImageTabControl
		private void OnListBoxSelChange(object sender, EventArgs e)
		{
			// Like Next and Back, the page is applied before the tab's chosen page is shown, but
			// no post-processing is registered.
			m_wizardPage.Apply(this, m_iPageIndex);
			ApplyPage(m_tabControl.ActivePage);
		}

		private void RegisterPostProcess()
		{
			PageInfo page = m_dPageInfos[m_iPageIndex];

			// A page flagged PostProcess has to act as a service provider that returns its
			// processor; its index is recorded on every pass, so the same page can be listed more
			// than once.
			if ((m_wizardPage.Flags & WizardPageFlags.PostProcess) != 0)
			{
				if (m_postProcessList == null)
					m_postProcessList = new ArrayList();

				IServiceProvider service = m_wizardPage as IServiceProvider;
				page.postProcessor = (IWizardPostProcess)service.GetService(typeof(IWizardPostProcess));
				m_postProcessList.Add (m_iPageIndex);
			}
		}

		///
		/// <summary>
		/// this function returns the unique name for page based on XML node name and property-
		/// looked extension
		/// </summary>
		public string GetUniquePageName(XmlNode xmlNode)
		{
			// With extensions named A and B, a node named Pages gives "Pages.A.B".
			return xmlNode.Name + m_strPageSuffix;
		}
	}
	
	/// <summary>
	/// Static helpers for window calls, list setup, attribute lookup and the install registry key.
	/// </summary>
	internal struct WizardSystemHelper
	{
		[DllImport("user32.dll", EntryPoint="SetForegroundWindow")]
		internal static extern bool SetForegroundWindow(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint="IsIconic")]
		internal static extern bool IsIconic(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint="OpenIcon")]
		internal static extern bool OpenIcon(IntPtr hWnd);
		private static string	GetRegistryPath()
		{
			return SysaVo.ChartFX.Base.ChartInfo.RegistryPath;
		}

		public static void ConfigureListBox(ListBox listBox, bool sorted)
		{
			listBox.Visible = true;
			listBox.Dock = DockStyle.Fill;
			listBox.IntegralHeight = false;
			listBox.BorderStyle = BorderStyle.None;
			listBox.Sorted = sorted;
		}


		public static object FindAttributeOfType(PropertyInfo property, Type attributeType)
		{
			// Inherited attributes are not searched; the first attribute assignable to the type is
			// returned, else null.
			foreach (object o in property.GetCustomAttributes(false))
			{
				if(attributeType.IsInstanceOfType(o))
					return o;
			}
			return null;
		}

		public static object FindAttributeByTypeName(PropertyInfo property, String typeName)
		{
			foreach (object o in property.GetCustomAttributes(false))
			{
				// Compares only the simple type name without namespace, so the name has to include
				// any Attribute suffix.
				if(o.GetType().Name == typeName)
					return o;
			}
			return null;
		}

		public static string GetInstallFileUrl(string fileName)
		{
			// Returns an empty string when the key is missing, the file name itself when PathName
			// is missing or not a string, and an empty string when PathName is empty.
			RegistryKey key = Registry.LocalMachine.OpenSubKey(GetRegistryPath());
			if (key == null)
				return "";

			object objDefault = key.GetValue("PathName");
			string strBasePath = fileName;
			if(objDefault != null && objDefault is string)
			{
				strBasePath = (String)objDefault;

				if (strBasePath.Length != 0)
				{
					string strFilePath = Path.Combine(Path.Combine(strBasePath, "bin"), fileName);
					strBasePath = "file:///" + strFilePath.Replace("\\", "/");
				}
			}
			key.Close();

			return strBasePath;
		}

		public static string GetInstallPath(string relativePath)
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(GetRegistryPath());
			if (key == null)
				return "";

			// Returns an empty string when the key is missing, null when PathName is absent or not
			// a string, and an empty string when it is empty.
			object objDefault = key.GetValue("PathName");
			string strBasePath = null;
			if(objDefault != null && objDefault is string)
			{
				strBasePath = (String)objDefault;

				if (strBasePath.Length != 0)
				{
					strBasePath = Path.Combine(strBasePath, relativePath);
				}
			}
			key.Close();

			return strBasePath;
		}

		//
		// registry

		public static bool ShouldShowWizard()
		{
			bool bRes = true;
			RegistryKey key = Registry.LocalMachine.OpenSubKey(GetRegistryPath());
			if (key == null)
				return bRes;

			// reading ShowWizard value
			string strValue;
			// Only the string "0" hides the wizard; a missing key, a missing value or any other
			// value shows it.
			Object value = key.GetValue("ShowWizard");
			if(value != null && value is string)
			{
				strValue = (String)value;
				if(strValue == "0")
					bRes = false;
			}
			key.Close();
			return bRes;
		}

		public static void SetShouldShowWizard(bool show)
		{
			// Opens the key for writing; if the key does not exist nothing is written.
			RegistryKey key = Registry.LocalMachine.OpenSubKey(GetRegistryPath(), true);
			if (key == null)
				return;
			key.SetValue("ShowWizard", show ? "1" : "0");
			key.Close();
		}

	}

	/// <summary>
	/// Wizard page descriptor class
	/// </summary>
	public sealed class PageInfo
	{
		internal Type			PageType;
		/// <summary>
		/// The page's control while it is cached; ActivatePage clears it when the control is
		/// destroyed.
		/// </summary>
		internal Control		pageControl;
		/// <summary>
		/// How many pages this page's Apply inserted after it on the last Next, so they can be
		/// removed before it runs again.
		/// </summary>
		internal int			dynamicPageCount;
		internal Object			state;
		internal String			title;
		internal IWizardPostProcess postProcessor;
		/// <summary>
		/// The configuration element found by page type name, or null for pages added through
		/// InsertPage.
		/// </summary>
		internal XmlElement		configElement;

		/// <summary>
		/// The constructor
		/// </summary>
		public PageInfo(Type type, String strTitle, XmlElement xmlElement)
		{
			PageType = type;
			title = strTitle;
			configElement = xmlElement;
		}
		/// <summary>
		/// Title
		/// </summary>
		public String Title
		{ get {return title;}}

		//
		// used in Wizard
		internal sealed class PageCollection : ICollection
		{
			internal ArrayList pageList;
			/// <summary>
			/// Gives the indexer the metadata name Page in place of the default Item.
			/// </summary>
			[System.Runtime.CompilerServices.IndexerName("Page")]
			public PageInfo this[int index]
			{
				get { return (PageInfo)pageList[index]; }
			}

			public PageCollection()
			{
				pageList = new ArrayList();
			}

			public void InsertPage(int index, PageInfo page)
			{
				pageList.Insert(index, page);
			}
			
			public void AddPage(PageInfo page)
			{
				pageList.Add(page);
			}
			
			public void RemovePages(int index, int count) // works like RemoveRange
			{
				pageList.RemoveRange(index, count);
			}

			/// <summary>
			/// Returns the position of the first page whose type equals the given one, or -1 if
			/// there is none.
			/// </summary>
			public int IndexOfPageType(Type pageType)
			{
				int i = 0;
				foreach (PageInfo pageInfo in pageList)
				{
					if (pageInfo.PageType.Equals(pageType))
						return i;
					i++;
				}
				return -1;
			}

			public bool IsSynchronized
			{
				get {return pageList.IsSynchronized;}
			}
			
			public int Count
			{
				get {return pageList.Count;}
			}

			public void CopyTo(Array array, int index)
			{
				pageList.CopyTo(array, index);
			}

			public Object SyncRoot
			{
				get {return pageList.SyncRoot;}
			}
			
			public IEnumerator GetEnumerator()
			{
			  return pageList.GetEnumerator();
			}
		}
	}
}
