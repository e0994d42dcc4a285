using System;
using System.IO;
using System.Globalization;
using System.Drawing;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Drawing.Design;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Statistical;
using SysaVo.ChartFX.Base;
using SysaVo.ChartFX.Extensions;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// <para>Component designed to be a Chart add-on to perform Statistical Calculations. It
	/// allows to both identify and calculate any one of the given statistical studies.</para>
	/// <para>Detailed information for each specific study type can be found in the Statistical On-Line Help.</para>
	/// </summary>
	[
	DefaultProperty("Chart"), 
	Designer(typeof(VerbDesigner))
	]
	public partial class Statistics : Component, IExtensionX, IDataX, IMouseX, IPaintX, IPersistable, IRequiresDisplayInfo, IDisposable
	{
		internal IContainerX           c_cont;        // this is our container (i.e. the Chart)
		internal Chart                 c_chart;       // the chart
		internal StudiesCollection     c_studies;     // collection of System.ComponentModel.Component interface
		internal IDisplayInfo          c_display;
		internal Legend                c_legend;

		internal int       c_confidence;
		internal IMouseX   c_mouseX = null;


		private CultureInfo		 c_culture;
		private ResourceSet		 c_resources;
		private bool			 c_registered;
		private int				 c_studySeries;
		private bool			 c_legendBox;
		private int				 c_selectedSeries;
		private int				 c_commandLastID;
		private CommandBar		 c_commands;
		private bool			 c_sampleData;
		private Galleries		 c_gallery;
		private CalculatorMulti  c_calcRaw;
		private CalculatorMulti  c_calculators;
		private bool             c_freeze;
		private bool			 c_deserialized;

		private HighlightEventHandler       c_highlightCB;
		private CommandUIEventHandler       c_commandCB;
		private EventHandler                c_dataChangedEvent;
		private StudyChangedEventHandler    c_studyChangedEvent;

		/// <summary>Allocates a new <see cref="Statistics"/>.</summary>
		///
		public Statistics()
		{
			c_gallery = new Galleries();

			c_sampleData = true;
			c_studySeries = -1;
			c_registered = false;
			c_confidence = 95;

			c_selectedSeries = -1;
			c_mouseX = null;

			// Both fields start on the same instance; c_calculators only departs from c_calcRaw
			// after Calculate builds a set from the displayed data.
			c_calculators = c_calcRaw = new CalculatorMulti();

			c_highlightCB = new HighlightEventHandler (OnHighlighted);
			c_commandCB = new CommandUIEventHandler(OnCommand);

			c_deserialized = false;
		}

		void IDisposable.Dispose()
		{	
			if (c_legend != null)
			{
				c_legend.Dispose();		// we should not do this here but we do not have destructor anymore since
										// WinForm designer will call Dispose() from "Dispose(bool isDisposing)".
				c_legend = null;
			}
		}

		// IRequiresDisplayInfo
		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo di)
		{ 
			c_display = di; 
		}

		// IExtensionX
		ExtensionInfo IExtensionX.ExtensionInfo
		{
			get 
			{
				ExtensionInfo info = new ExtensionInfo();

				info.Name = "Statistical";
				info.Version = 1;

				return info;
			}
		}

		// IExtensionX
		bool  IExtensionX.Attach (IContainerX av)
		{
			// A null container means the extension is being removed: undo the hooks and reset
			// command state so a later attach reserves a new command ID.
			if (av == null)
			{
				if (c_chart != null)
					Detach();
				c_registered = false;
				c_cont = null;

				c_commands = null;
				c_commandLastID = 0;
				c_chart = null;
				return false;
			}

			// Throws LicenseException and clears the chart fields when the chart reports the
			// extension as invalid, before anything is hooked.
			CheckLicense(av);

			c_cont = av;
			c_chart = av as Chart;

			if (c_chart != null)
			{
				AddCommands(false);
				if (!c_registered)
				{
					c_registered = true;

					if (c_legend != null)
					{
						av.AddBar(c_legend, false);
						c_legend.Visible = c_legendBox;
					}
				}

				// Raw calculation runs before the gallery attach so the galleries see current
				// calculator values.
				CalculateRaw();
				if (c_deserialized)
				{
					c_gallery.Restore(c_chart.Extensions);
					LoadCommands(c_chart.Commands);
					c_cont.AddBar(c_legend, false);
					c_deserialized = false;
				}

				c_gallery.Attach(this);

				((IHighlightManager)c_chart.Highlight).Highlighted += c_highlightCB;
				c_chart.InternalCommand += c_commandCB;
			}

			return true;
		}

		private void Detach()
		{
			DetachCommands();

			if (c_studies != null)
				c_studies.Detach();

			if (c_legend != null)
			{
				c_cont.RemoveBar(c_legend);
				UpdateLayout();
			}
	     
			((IHighlightManager)c_chart.Highlight).Highlighted -= c_highlightCB;
			c_chart.InternalCommand -= c_commandCB;
		}

		private void CheckLicense(IContainerX cont)
		{
			string sMsg;

			LicenseTypes eLicenseTypes = cont.CheckExtension ("Statistical", out sMsg);

			if ((eLicenseTypes & LicenseTypes.Invalid) != 0)
			{
				c_cont = null;
				c_chart = null;
				throw new LicenseException (GetType(), this, sMsg);
			}
		}

		/// <summary>This method is called to reattach the commands id objects
		/// which were previously serialized.
		/// </summary>
		///
		bool IExtensionX.InitializeCommands (CommandBar commands)
		{
			LoadCommands(commands);
			
			return false;	// continue processing the rest of the commands
		}

		private bool LoadCommands (CommandBar commands)
		{
			// A zero command ID means no command has been reserved yet; only then is the legend
			// command created, given its picture and added as a sub-command of command 29477.
			bool bFreshStart = (c_commandLastID == 0);

			if (bFreshStart)
			{
				ICommandBar CB = (ICommandBar)commands;
				
				c_commands = commands;

				c_commandLastID = CB.ReserveCommands (1);

				Command cmd = commands.AddCommand(c_commandLastID);

				cmd.Text = GetString("legendbox");
				cmd.Style |= CommandStyle.CheckBox;

				Bitmap bmp = new Bitmap (GetType(), "res.Commands.bmp");
				cmd.Picture = commands.AddPicture (bmp);
				bmp.Dispose();
		    
				cmd = commands[29477];
				int i = cmd.SubCommandID.Count;
				cmd.InsertSubCommands(1, i);
				cmd.SubCommandID[i] = c_commandLastID;
			}

			if (c_cont!=null)
				AddCommands(bFreshStart);

			UpdateCommandUI();

			return false;
		}

		private void AddCommands(bool bFreshStart)
		{
			if (c_commands==null) 
				return;

			// The toolbar button is only added when the user has not customized the toolbar (not
			// dirty) or on a fresh start, and the dirty flag is restored so this insertion does
			// not count as a user change.
			bool bDirty = ((IToolBar)c_chart.ToolBarObj).Dirty;
			if (bFreshStart || !bDirty)
			{
				int i = c_chart.ToolBarObj.Length;
				c_chart.ToolBarObj.InsertAt(i);
				c_chart.ToolBarObj[i] = c_commandLastID;
				((IToolBar)c_chart.ToolBarObj).Dirty = bDirty;
			}
		}

		private void DetachCommands()
		{
			if (c_commands == null)
				return;

			ICommandBar CB = c_commands;
			// Dirty tracking is suspended so removing our sub-command does not mark the command
			// bar as user-modified.
			CB.IgnoreDirty = true;
			Command cmd = c_commands[29477];
			int index;
	    
			index = cmd.FindSubCommandID (c_commandLastID);
			if (index >= 0)
				cmd.RemoveSubCommand (index);

			CB.IgnoreDirty	= false;

			bool bDirty = ((IToolBar)c_chart.ToolBarObj).Dirty;
			index = -1;
			for (int i = 0, n = c_chart.ToolBarObj.Length; i < n; i++)
				if (c_chart.ToolBarObj[i] == c_commandLastID)
				{
					index = i;
					break;
				}

			// Index 0 is not removed; only a match at position 1 or later is taken off the
			// toolbar.
			if (index > 0)
				c_chart.ToolBarObj.RemoveAt(index);

			((IToolBar)c_chart.ToolBarObj).Dirty = bDirty;

		}

		internal void UpdateCommandUI()
		{
			if (c_commands != null)
			{
				Command	c = c_commands[c_commandLastID];
				c.Enabled = c_studies != null && c_studies.Count > 0;
				c.Checked = c_legendBox;
			}
		}


		internal void OnCommand (object sender, CommandUIEventArgs CUIEA)
		{
			CommandID id = (CommandID)CUIEA.ID;
			// Command IDs are offsets from the reserved base c_commandLastID, matching
			// GetCommandID.
			StatisticsCommandID StatCmd = (StatisticsCommandID)((int)id - c_commandLastID);
			switch (StatCmd)
			{
			case StatisticsCommandID.LegendBox:
				LegendBox = !LegendBox;
				break;
			}
		}

		/// <summary>Routes the mouse event into the user's mouse extension, if one is set.</summary>
		bool IMouseX.MouseDown (MouseEventArgs e)
		{
			return c_mouseX != null && c_mouseX.MouseDown(e);
		}

		/// <summary>Routes the mouse event into the user's mouse extension, if one is set.</summary>
		bool IMouseX.MouseUp (MouseEventArgs e)
		{
			return c_mouseX != null && c_mouseX.MouseUp(e);
		}

		/// <summary>Routes the mouse event into the user's mouse extension, if one is set.</summary>
		bool IMouseX.MouseMove (MouseEventArgs e)
		{
			return c_mouseX != null && c_mouseX.MouseMove(e);
		}

		bool IPaintX.PaintBackground (IGraphicsEx sim, Rectangle rcBounds, bool b3D, int dwCookie, int nPhase)
		{
			return false;
		}

		bool IPaintX.PaintBefore (IGraphicsEx sim, Rectangle rcBounds, bool b3D, int dwCookie, int nPhase)
		{
			bool bResult = false;

			// Each visible study paints in turn; the result is true if any study reported that it
			// handled the phase.
			if (c_studies != null)
				foreach (Study item in c_studies)
					if (item.Visible)

						bResult |= item.PaintStudyBefore(sim, rcBounds, b3D, dwCookie, nPhase);

			return bResult;
		}

		bool IPaintX.PaintAfter (IGraphicsEx sim, Rectangle rcBounds, bool b3D, int dwCookie, int nPhase)
		{
			bool bResult = false;

			if (c_studies != null)
				foreach (Study item in c_studies)
					if (item.Visible)
						bResult |= item.PaintStudyAfter(sim, rcBounds, b3D, dwCookie, nPhase);

			return bResult;
		}

		bool IPaintX.PaintRecalc (IGraphicsEx sim, Rectangle rcBounds, bool b3D)
		{
			return false;
		}

		bool IDataX.DataChanged (COD eChanged)
		{
			// Only changes to charted data or the view area trigger a raw recalculation; other
			// change kinds leave the calculators as they are.
			if (eChanged == COD.ChartedData || eChanged == COD.ViewArea)
				CalculateRaw();

			return false;
		}

		void IPersistable.Serialize (bool bWrite, IPersistBase pb)
		{
			int iBuild = 3;
			int dwOldVersion = pb.FileVersion;

			// Files older than version 24 carry no build tag and are read as build 1, which
			// predates the IgnoredSeries entry.
			if (dwOldVersion >= 24)
				pb.Serialize("_Build", ref iBuild, iBuild);	// to verify version
			else
				iBuild = 1;

			pb.FileVersion = iBuild;
			// A fresh load with extensions keeps the gallery objects already registered with the
			// chart; Attach later picks them up through Restore.
			if ((pb.Flags & PersistFlag.FreshWithExtensions) == 0)
				c_gallery = (Galleries)pb.Serialize("Galleries", c_gallery, null, ObjFlags.Zip);

			c_studies = (StudiesCollection)pb.Serialize("Studies", c_studies, null, ObjFlags.Zip | ObjFlags.New);
			c_legend = (Legend)pb.Serialize("LegendBoxObj", c_legend, null, ObjFlags.Zip);

			pb.Serialize("SampleData", ref c_sampleData, true);
			pb.Serialize("Confidence", ref c_confidence, 95);
			
			// Frozen data serialization //

			pb.Serialize("LegendBox", ref c_legendBox, false);
			pb.Serialize("Freezed", ref c_freeze, false);
			// When frozen, the whole calculator state is persisted; otherwise only the ignored
			// series list survives, and values are recomputed from chart data.
			if (c_freeze)
				c_calcRaw = (CalculatorMulti)pb.Serialize("Calculators", c_calcRaw, null, ObjFlags.Zip | ObjFlags.New);

			else if (iBuild >= 2)
			{
				int[] igns = c_calcRaw.IgnoredSeriesInternal;
				igns = (int[])pb.Serialize("IgnoredSeries", igns, null, ObjFlags.Remove);
				c_calcRaw.IgnoredSeriesInternal = igns;
			}

			// After reading, the active calculators point back at the raw set, and a fresh load is
			// flagged so the next Attach restores galleries, commands and the legend bar.
			if (!bWrite)
			{
				if ((pb.Flags & PersistFlag.FreshWithExtensions) != 0)
					c_deserialized = true;

				c_calculators = c_calcRaw;
				if (c_legend != null)
					c_legend.UpdateUI(this);
			}

			c_registered = true;

			pb.FileVersion = dwOldVersion;
		}

		private void Calculate(CalculatorMulti calc, IData rawData)
		{
			calc.ProcessArray(rawData, c_sampleData, c_freeze);

			if (c_studies != null)
				c_studies.CalculateMultiple(this);

			if (c_legend != null)
				c_legend.StudyChanged(true);

			UpdateLayout();

			OnDataChanged(EventArgs.Empty);
		}

		internal void CalculateRaw()
		{
			// Recomputes from the chart's raw data into c_calcRaw and makes it the active set
			// again. With no container the calculators are processed with null data.
			Calculate(c_calcRaw, (c_cont == null) ? null : ((IChartData)c_cont).RawData);
			c_calculators = c_calcRaw;
		}

		internal void Calculate()
		{
			c_calculators = new CalculatorMulti();
			Calculate(c_calculators, (c_cont==null)? null: ((IChartData)c_cont).Data);

			// propagate USL&LSL from c_calcRaw to c_calculators
			int minCount = Math.Min(c_calculators.Count, c_calcRaw.Count);
			for (int i = 0; i < minCount; i++)
			{
				c_calculators[i].Usl = c_calcRaw[i].Usl;
				c_calculators[i].Lsl = c_calcRaw[i].Lsl;
			}
		}

		internal void Recalculate()
		{
			c_calculators = c_calcRaw;
			if (c_studies != null)
				c_studies.CalculateSimple();
		}

		internal int StudySeries
		{
			get { return c_studySeries; }
			set
			{
				c_studySeries = value;

				if (c_studies != null)
					c_studies.CalculateSimple();
			}
		}

		private CultureInfo ResourceCulture
		{
			get
			{
				if (c_culture == null)
					return CultureInfo.CurrentUICulture;

				return c_culture;
			}
		}

		internal static string GetNamespaceName(string stResourceName)
		{
			return System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace + "." + stResourceName;
		}

		private static System.Resources.ResourceManager GetResourceManager (string baseName, Type type)
		{
			return new System.Resources.ResourceManager(	GetNamespaceName(baseName), 
				System.Reflection.Assembly.GetExecutingAssembly(), type);
		}

		private ResourceSet GetResourceSet (string baseName, Type type)
		{
			System.Resources.ResourceManager  rcmgr = GetResourceManager(baseName, type);
			return rcmgr.GetResourceSet (ResourceCulture, true, true);
		}

		private void ConnectToStringTable()
		{
			if (c_resources == null) 
				c_resources = GetResourceSet("StringTable", null);
		}

		internal string GetString (string stGetString)
		{
			if (c_resources == null)
				ConnectToStringTable();
	
			return c_resources.GetString (stGetString);
		}
		
		internal void UpdateLayout()
		{
			if (c_cont != null)
				c_cont.Frame.RecalcLayout(null, LayoutFlag.New);
		}

		/// <summary>
		/// Triggered when data for studies are changed.
		/// </summary>
		public event EventHandler DataChanged
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add { c_dataChangedEvent += value; }
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove { c_dataChangedEvent -= value; }
		}

		/// <summary>
		/// Occurs when a study value has been changed by user.
		/// </summary>
		public event StudyChangedEventHandler StudyChanged
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add { c_studyChangedEvent += value; }
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove { c_studyChangedEvent -= value; }
		}

		/// <summary>
		/// Triggers the <see cref="DataChanged"/> event.
		/// </summary>
		protected internal virtual void OnDataChanged (EventArgs e) 
		{
			if (c_dataChangedEvent != null)
				c_dataChangedEvent(this, e);
		}

		/// <summary>
		/// Triggers the <see cref="StudyChanged"/> event.
		/// </summary>
		protected internal virtual void OnStudyChanged(StudyChangedEventArgs e)
		{
			if (c_studyChangedEvent != null)
				c_studyChangedEvent(this, e);
		}

		// maps a chart series index to its index among the calculated (not ignored) series
		internal int MapSeriesIndex(int series)
		{
			// Assumes IgnoredSeries is sorted ascending: each ignored index below the series
			// shifts it down by one, and the scan stops at the first larger one. With ignored
			// {1,3}, series 4 maps to 2 and series 3 maps to -1.
			int[] ignored = IgnoredSeries;
			int result = series;

			if (ignored != null)
			{
				for (int i = 0; i < ignored.Length; i++)
				{
					if (ignored[i] == series)
					{
						result = -1;
						break;
					}

					if (ignored[i] > series)
						break;

					result--;
				}
			}

			return result;
		}

		private void OnHighlighted (object sender, HighlightEventArgs e)
		{
			if ((e.Mode & HighlightMode.Mouse) !=0)
				SelectedSeries = MapSeriesIndex(e.Series);
			else
				SelectedSeries = -1;
		}

		///<summary>Gets or sets the chart to which the component is attached as an extension.</summary>
		[	
		Editor(typeof(DropDownEditor), typeof(UITypeEditor)), 
		DefaultValue(null)
		]
		public object Chart
		{
			get
			{
				return c_chart;
			}
			set 
			{
				if (c_chart != value)
				{
					if (c_chart != null)
					{
						// A gallery object from this assembly belongs to the extension being
						// detached, so the chart is reset to a bar gallery before the gallery
						// extensions are removed.
						if (c_chart.GalleryObj.GetType().Assembly == this.GetType().Assembly)
							c_chart.Gallery = SysaVo.ChartFX.Gallery.Bar;
						c_gallery.Remove(c_chart.Extensions);
						c_chart.Extensions.Remove(this);
					}

					if (value != null)
					{
						((Chart)value).Extensions.Add(this);
						c_gallery.Add(((Chart)value).Extensions);
					}
				}
			}
		}

		/// <summary>Gets an object to provide support for new Chart Galleries. For example, how to add a new Box and Fence Chart 
		///	to the Galleries list is described in detail in "Adding a New Gallery" topic in Statistical Online Help.
		///	The settings on the Gallery page are serialized with the chart.
		///	Other Galleries are Box and Fence (<see cref="Histogram">Box & Fence Galery</see>), Histogram (<see cref="Histogram">Histogram Galery</see>), 
		///	Frequency Polygon (<see cref="FrequencyPolygon">Frequency Polygon Galery</see>), 
		///	Ogive (<see cref="Ogive">Ogive Galery</see>), Regression (<see cref="Regression">Regression Galery</see>).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Galleries Gallery
		{
			get
			{
				return c_gallery;
			}
		}

		/// <summary>Specifies whether studies in the Statistical Extension are automatically reflected by a legend box. 
		///The Legend Box is dynamically related to the chart, meaning that it is placed where its free-space is maximized.</summary>
		[DefaultValue (false)]
		public bool LegendBox
		{
			get { return c_legendBox; }
			set
			{
				c_legendBox = value;
				UpdateCommandUI();

				if (c_cont != null)
				{
					LegendBoxObj.Visible = c_legendBox;
					UpdateLayout();
				}
			}
		}

		/// <summary>This object may be explicitly used to customize the built-in Legend with properties/method 
		/// of the <see cref="Legend"/> class described below.</summary>
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Content)]
		public Legend LegendBoxObj
		{
			get
			{
				// Returns null before attachment; the legend is created lazily and registered as a
				// bar on first access.
				if (c_cont==null)		
					return null;
				if (c_legend == null)
				{	
					c_legend = new Legend(this);
					c_cont.AddBar(c_legend, false);
					c_legend.Visible = c_legendBox;
				}

				return c_legend;
			}
		}

		/// <summary>Specifies whether the component is the source of the data or whether it samples the data source.
		/// True by default, the extension will calculate the base statistics of the data in the Chart.</summary>
		[DefaultValue (true) ]
		public bool SampleData
		{
			get { return c_sampleData; }
			set 
			{
				c_sampleData = value;

				if (c_calcRaw != null)
					c_calcRaw.SampleData = c_sampleData;
			}
		}

		
		/// <summary>
		///	Studies collection determines which studies the component is to use as well as other parameters. 
		///	The studies and their ordering in the collection is reflected in the chart legend.
		///	<para>Detailed information for each specific study type can be found in the Statistical On-Line Help.
		///	If the extension is not compatible with the chart data (data type), no studies will calculate.
		///	<seealso cref="Study"/></para></summary>
		[
		Editor(typeof(StudiesCollectionEditor), typeof(UITypeEditor)), 
		DesignerSerializationVisibility ( DesignerSerializationVisibility.Content)
		]
		public StudiesCollection Studies
		{
			get
			{
				if (c_studies == null)
					c_studies = new StudiesCollection(this);
				
				return c_studies;
			}
		}


		/// <summary>Enables adjustment of the confidence interval for those studies which support this.
		/// The percentage must be between 0 and 100.
		///	95% by default.</summary>
		[DefaultValue (95) ]
		public int Confidence
		{
			get { return c_confidence; }
			set 
			{
				c_confidence = value;

				if (c_studies != null)
					c_studies.CalculateSimple();
			}
		}

		/// <summary>In order to highlight those elements that pertain to a specific series or subgroup, 
		///	the component can be set to support chart highlighting.
		///	Highlighting is enabled through the chart's highlighting handling for any object in the chart.
		///	See also <seealso cref="IHighlightManager">IHighlightManager Interface</seealso>,
		///	especially Customizing the Chart: Highlighting topic for more detail.
		/// This property specifies highlighted series as described with <see cref="HighlightMode"></see>.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedSeries
		{
			get { return c_selectedSeries; }
			set 
			{
				c_selectedSeries = value;
				if (c_legend != null)
					c_legend.StudyChanged(true);
			}
		}

		/// <summary>CultureInfo assigned to Statistics. It is used to set the localization of the texts in
		/// the studies and interface objects.</summary>
		///	<seealso cref="CultureInfo"></seealso>
		[ 	
		Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public System.Globalization.CultureInfo Culture
		{
			get 
			{ 
				if (c_culture == null)
				{
					if (c_chart==null) 
						return CultureInfo.CurrentCulture;
					else
						return c_chart.Culture; 
				}
				
				return c_culture; 
			}
			set 
			{ 
				c_culture = value;
				
				// Dropping the cached resources makes GetString reload strings for the new
				// culture. Galleries are removed and re-added so their texts are rebuilt, and a
				// gallery of ours that was current is reinstated afterwards.
				c_resources = null;
				if (c_commands != null)
				{
					Command	c = c_commands[c_commandLastID];
					c.Text = GetString("legendbox");

					// re-initialize galleries
					object objGallery = c_chart.GalleryObj;
					if (objGallery.GetType().Assembly == GetType().Assembly)
						c_chart.Gallery = SysaVo.ChartFX.Gallery.Bar;
					else 
						objGallery = null;
					c_gallery.Remove(c_chart.Extensions);
					c_gallery.Add(c_chart.Extensions);	// restore gallery extensions
					if (objGallery != null)
						c_chart.GalleryObj = objGallery;
				}
			}
		}

		/// <summary>Represents the studies' calculators, one per charted series.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CalculatorMulti Calculators
		{
			get { return c_calculators; }
		}

		/// <summary>Represents the studies' calculators frozen or not.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CalculatorMulti CalculatorsRaw
		{
			get { return c_calcRaw; }
		}

		/// <summary>Freezes/unfreezes calculation of the frozen data base.</summary>
		/// <value>True to Freeze, False to Unfreeze (default).</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Freeze
		{
			get 
			{ 
				return c_freeze; 
			}
			set 
			{ 
				// Any change of the freeze flag reprocesses the raw data at once, so the
				// calculators reflect the new mode.
				c_freeze = value;
				CalculateRaw();
			}
		}

		/// <summary>
		/// Specifies what are the ignored (not calculated for) series numbers.</summary>
		///	<seealso cref="Freeze">Freeze Property</seealso>
		///
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int[] IgnoredSeries
		{ 
			get { return c_calcRaw.IgnoredSeriesInternal; }
			set
			{
				c_calcRaw.IgnoredSeriesInternal = value;
				CalculateRaw();
			}
		}

		/// <summary>Saves the calculated data accumulated so far in a binary format, should we want to use it later
		///	or in another session.</summary>
		/// <param name="stream">A write-only <see cref="System.IO.Stream"/> instance where the calculated values will be saved.</param> 
		/// <seealso cref="Freeze">Freeze Property</seealso>
		/// <seealso cref="LoadState"/>
		public void SaveState (System.IO.Stream stream)
		{
			// Requires an attached container; the binary writer comes from it.
			IPersistBase file = c_cont.CreateBinaryWriter(stream);

			((IPersistable)c_calcRaw).Serialize(true, file);
		}

		/// <summary>Reloads the data saved earlier with <see cref="SaveState"/> and freezes it.</summary>
		/// <param name="stream">A read-only Stream instance where the calculated values are stored.</param> 
		/// <seealso cref="SaveState"/>
		///
		public void LoadState (System.IO.Stream stream)
		{
			IPersistBase file = c_cont.CreateBinaryReader(stream);

			((IPersistable)c_calcRaw).Serialize(false, file);
			// Loaded state is frozen so the next raw calculation keeps the restored values rather
			// than replacing them.
			c_freeze = true;

			CalculateRaw();
		}

		/// <summary>Get command ID which can be added to a menu or a toolbar with methods of CommandBar objects..
		///	See also <seealso cref="IChartCommand">IChartCommand Interface.</seealso></summary>
		/// <param name = "id">Command Identifier
		/// <list type="table">
		/// <item><term> LegendBox </term><description> Includes the legend box into the chart.</description></item>
		/// </list>
		/// </param>
		public int GetCommandID(StatisticsCommandID id)
		{
			return (int)id + c_commandLastID;
		}
	} // class Statistics

	/// <summary>Creates a collection of galleries this statistical extension supports</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Galleries : IPersistable
	{
		/// <summary>Represents individual Gallery items.</summary>
		public enum Gallery {None, BoxPlot, Histogram, FrequencyPolygon, Ogive, 
							Regression, XChart, RChart, PChart, NPChart}

		BoxPlot c_boxPlot;
		Histogram c_histogram;
		FrequencyPolygon c_freqPolygon;
		Ogive c_ogive;
		Regression c_regression;
		XChart c_Xchart;
		RChart c_Rchart;
		PChart c_Pchart;
		NPChart c_NPchart;
		internal Gallery c_current;
		internal Chart c_chart;

		/// <summary>Allocates a new <see cref="Galleries"/> object.</summary>
		public Galleries()
		{
			c_boxPlot = new BoxPlot();
			c_regression = new Regression();
			c_histogram = new Histogram();
			c_freqPolygon = new FrequencyPolygon();
			c_ogive = new Ogive();
			c_Xchart = new XChart();
			c_Rchart = new RChart();
			c_Pchart = new PChart();
			c_NPchart = new NPChart();
		}

		void IPersistable.Serialize(bool bWrite, IPersistBase pb)
		{
			// Serialization names are part of the saved format; the histogram is stored as
			// "IntervalCharts".
			c_boxPlot = (BoxPlot)pb.Serialize("BoxPlot", c_boxPlot, null, ObjFlags.Zip);
			c_histogram = (Histogram)pb.Serialize("IntervalCharts", c_histogram, null, ObjFlags.Zip);
			c_freqPolygon = (FrequencyPolygon)pb.Serialize("FrequencyPolygon", c_freqPolygon, null, ObjFlags.Zip);
			c_ogive = (Ogive)pb.Serialize("Ogive", c_ogive, null, ObjFlags.Zip);
			c_regression = (Regression)pb.Serialize("Regression", c_regression, null, ObjFlags.Zip);
			c_Xchart	= (XChart)pb.Serialize("XChart", c_Xchart, null, ObjFlags.Zip);
			c_Rchart	= (RChart)pb.Serialize("RChart", c_Rchart, null, ObjFlags.Zip);
			c_Pchart	= (PChart)pb.Serialize("PChart", c_Pchart, null, ObjFlags.Zip);
			c_NPchart	= (NPChart)pb.Serialize("NPChart", c_NPchart, null, ObjFlags.Zip);
		}

		internal void Add(ExtensionManager man)
		{
			man.Add(c_boxPlot);
			man.Add(c_histogram);
			man.Add(c_freqPolygon);
			man.Add(c_ogive);
			man.Add(c_regression);
			man.Add(c_Xchart);
			man.Add(c_Rchart);
			man.Add(c_Pchart);
			man.Add(c_NPchart);
		}

		internal void Remove(ExtensionManager man)
		{
			man.Remove(c_boxPlot);
			man.Remove(c_histogram);
			man.Remove(c_freqPolygon);
			man.Remove(c_ogive);
			man.Remove(c_regression);
			man.Remove(c_Xchart);
			man.Remove(c_Rchart);
			man.Remove(c_Pchart);
			man.Remove(c_NPchart);
		}

		internal void Attach(Statistics stat)
		{
			c_regression.Attach(stat);
			c_histogram.Attach(stat);
			c_freqPolygon.Attach(stat);
			c_ogive.Attach(stat);
			c_boxPlot.Attach(stat);
			c_Xchart.Attach(stat);
			c_Rchart.Attach(stat);
			c_Pchart.Attach(stat);
			c_NPchart.Attach(stat);

			c_chart = stat.c_chart;
			UpdateGallery();
		}

		/// <summary>
		/// After a fresh load the chart already holds deserialized gallery extensions, so the local
		/// references are rebound to those instances; Find returning null leaves a null field.
		/// </summary>
		internal void Restore(ExtensionManager ext)
		{
			c_regression = (Regression)ext.Find(typeof(Regression));
			c_histogram = (Histogram)ext.Find(typeof(Histogram));
			c_freqPolygon = (FrequencyPolygon)ext.Find(typeof(FrequencyPolygon));
			c_ogive = (Ogive)ext.Find(typeof(Ogive));
			c_boxPlot = (BoxPlot)ext.Find(typeof(BoxPlot));
			c_Xchart = (XChart)ext.Find(typeof(XChart));
			c_Rchart = (RChart)ext.Find(typeof(RChart));
			c_Pchart = (PChart)ext.Find(typeof(PChart));
			c_NPchart = (NPChart)ext.Find(typeof(NPChart));
			UpdateGallery();
		}

		/// <summary>
		/// Only pushes the gallery when attached to a chart; None or an unknown value clears the
		/// chart's gallery object.
		/// </summary>
		internal void UpdateGallery()
		{
			if (c_chart != null)
			{
				switch (c_current)
				{
					case Gallery.BoxPlot:
						c_chart.GalleryObj = c_boxPlot;
						break;
					case Gallery.Histogram:
						c_chart.GalleryObj = c_histogram;
						break;
					case Gallery.FrequencyPolygon:
						c_chart.GalleryObj = c_freqPolygon;
						break;
					case Gallery.Ogive:
						c_chart.GalleryObj = c_ogive;
						break;
					case Gallery.Regression:
						c_chart.GalleryObj = c_regression;
						break;
					case Gallery.XChart:
						c_chart.GalleryObj = c_Xchart;
						break;
					case Gallery.RChart:
						c_chart.GalleryObj = c_Rchart;
						break;
					case Gallery.PChart:
						c_chart.GalleryObj = c_Pchart;
						break;
					case Gallery.NPChart:
						c_chart.GalleryObj = c_NPchart;
						break;
					default:
						c_chart.GalleryObj = null;
						break;
				}
			}
		}

		/// <summary>Gets or sets the current gallery on the Chart</summary>
		[DefaultValue(Gallery.None), Browsable(false)]
		public Gallery Current
		{
			get { return c_current; }
			set 
			{
				c_current = value;
				UpdateGallery();
			}
		}

		/// <summary>Gets <see cref="BoxPlot"/> gallery.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BoxPlot BoxPlot
		{
			get { return c_boxPlot; }
		}

		/// <summary>Gets <see cref="Histogram"/> gallery.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Histogram Histogram
		{
			get { return c_histogram; }
		}

		/// <summary>Gets <see cref="FrequencyPolygon"/> gallery.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public FrequencyPolygon FrequencyPolygon
		{
			get { return c_freqPolygon; }
		}

		/// <summary>Gets <see cref="Ogive"/> gallery.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Ogive Ogive
		{
			get { return c_ogive; }
		}

		/// <summary>Gets <see cref="Regression"/> gallery.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Regression Regression
		{
			get { return c_regression; }
		}

		/// <summary>Gets <see cref="XChart"/> gallery.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public XChart XChart
		{
			get {	return c_Xchart;}
		}

		/// <summary>Gets <see cref="RChart"/> gallery.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RChart RChart
		{
			get {	return c_Rchart;}
		}

		/// <summary>Gets <see cref="PChart"/> gallery.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PChart PChart
		{
			get {	return c_Pchart;}
		}

		/// <summary>Gets <see cref="NPChart"/> gallery.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NPChart NPChart
		{
			get {	return c_NPchart;}
		}
	}
}
