/*
 * Styles a ChartFX chart's title and axis labels from constructor arguments and keeps the supplied
 * data arrays in fields for later reading. Each constructor runs setTitle, setXLabel and setYLabel
 * on the chart passed to it, then stores series data through LoadYValuesArray; the fourth
 * constructor also places a constant line. The bw_flag value chooses between heavier black styling
 * and lighter colour styling. Arrays are stored by reference, and the properties only read and
 * write fields, so changing them does not restyle the chart.
 */
using System;



using SysaVo.ChartFX;
using SysaVo.ChartFX.Statistical;
using System.Drawing;
using SysaVo.ChartFX.Statistical.WinForms;


namespace CyriRel
{
	public	class CGraphics
		{
		 /// <summary>
		 /// Read by the Chart1 getter and by the skin setup; the constructors style the chart
		 /// passed in as an argument, not this field.
		 /// </summary>
		 private Chart chart1				 ;
		 private bool  bw_flag				 ;
		 private string title				 ;
		 private string xLabel				 ;
		 private string yLabel				 ;
		 private string[] Names				 ;
		 private object[] objData			 ;
		 private object[] Lines			 	 ;
		 private	object[] NDData				 ;
 
		 private object[] objYData			 ;
		 private object[] objXData			 ;
		

		 


		 private double[] XData				 ;
		 private double[] YData			 ;
		 private double[] ZData			 ;
		 private int nBins;

        public Chart Chart1
        {
          get
          {
            return chart1;
          }
        }


        public CGraphics(Chart chart1, string title, string xLabel, 
                           string yLabel, string[] Names, object[] objData,bool bw_flag)
        {
            setTitle( chart1, title, bw_flag );
            setXLabel( chart1, xLabel, bw_flag );
            setYLabel( chart1, yLabel, bw_flag );
            setNames( chart1, Names, objData.Length );
            
            LoadYValuesArray(objData );



        }

        public CGraphics(Chart chart1, string title, string xLabel,
                             string yLabel, string[] Names, object[] objData, bool bw_flag, bool curve_flag, int nBins)
        {
            setTitle(chart1, title, bw_flag);
            setXLabel(chart1, xLabel, bw_flag);
            setYLabel(chart1, yLabel, bw_flag);
            setNames(chart1, Names, objData.Length);

            LoadYValuesArray(objData);


        }

        /// <summary>
        /// Takes separate Y and X data and does not call setNames; each array goes to its own field
        /// through the object[] overloads.
        /// </summary>
        public CGraphics(Chart chart1, string title, string xLabel, string yLabel, string[] Names, 
                          object[] objYData,  object[] objXData,bool bw_flag)
                          {
            setTitle( chart1, title, bw_flag );
            setXLabel( chart1, xLabel, bw_flag );
            setYLabel( chart1, yLabel, bw_flag );
          
            LoadYValuesArray(objYData );
            LoadXValuesArray(objXData);
                          }


        /// <summary>
        /// There is no bw_flag parameter, so the field is read, and during construction it still
        /// holds false, which sends setTitle and both axis setters down the colour branch.
        /// </summary>
        public CGraphics(Chart chart1, string title, string xLabel, string yLabel,string []Names, object[] objData, object[] objDetectArray)
                
        
        {
            setTitle( chart1, title, bw_flag );
            setXLabel( chart1, xLabel, bw_flag );
            setYLabel( chart1, yLabel, bw_flag );
            setNames( chart1, Names, objData.Length );
            
            LoadYValuesArray(objData );
            
            setLines(chart1, objDetectArray);

        }

			
	

		 	/// <summary>
		 	/// Applies a diagonal gradient background, a transparent plot area and the named
		 	/// palette to the chart1 field. It hides the context menus, menu bar, toolbar and
		 	/// highlighting, and docks the series legend inside the top-right corner. chart1 must
		 	/// be set before this runs.
		 	/// </summary>
		 	private void InitializeChartFXSkin()
		    {
		         
		         TitleDockable title = new TitleDockable();
		         title.Text = "Test";
		
		        SysaVo.ChartFX.Borders.GradientBackground gb = new SysaVo.ChartFX.Borders.GradientBackground();
		         	gb.ColorFrom = Color.FromArgb(163, 185, 209);
		         	gb.ColorTo = Color.FromArgb(247, 248, 252);
		       		gb.Type = SysaVo.ChartFX.Borders.GradientType.BackwardDiagonal;

		       
		         chart1.BackObject =   (SysaVo.ChartFX.Base.IAdornment)gb;
		         chart1.InsideColor = Color.Transparent;
		         chart1.Palette = "Nature Sky";
		         chart1.ContextMenus = false;
		         chart1.MenuBarObj.Visible = false;
				 chart1.ToolBarObj.Visible = false;
				 chart1.Highlight.Enabled = false;
				 chart1.SerLegBox = true;
     			 chart1.SerLegBoxObj.Alignment = ToolAlignment.Near;
     			 chart1.SerLegBoxObj.Docked = Docked.Top | Docked.Right | Docked.Inside;
        
		    }
		 

		 	/// <summary>
		 	/// Stores the array itself, without copying it. The object[] argument from the
		 	/// constructors binds here, while a double[] argument binds to the overload that fills
		 	/// YData.
		 	/// </summary>
		 	public void LoadYValuesArray(params object[] objYData)
		 	{
		 		this.objYData = objYData;
		 	}

		 	public void LoadXValuesArray(params object[] objXData)
		 	{
		 		this.objXData = objXData;	
		 	}
        
		 	/// <summary>
		 	/// Writes Titles[0], so the chart must already hold at least one title. Black mode
		 	/// gives Arial 18 bold in black, otherwise Arial 16 bold in brown. The title field is
		 	/// not touched.
		 	/// </summary>
		 	public void setTitle(Chart chart1, string newtitle, bool bw_Flag)
		 {
		 	if( bw_Flag ) 
		 	{	
		 			
		 		chart1.Titles[0].Text = newtitle;
		 		chart1.Titles[0].Font = new Font("Arial", 18, FontStyle.Bold);
		 		chart1.Titles[0].TextColor = System.Drawing.Color.Black;
		 	}
		 	else
		 	{
		 			
		 		
		 			chart1.Titles[0].Text = newtitle;
		 			chart1.Titles[0].Font = new Font("Arial", 16, FontStyle.Bold);
		 			chart1.Titles[0].TextColor = System.Drawing.Color.Brown;
		 		
		 	}
		 	
		 }
		 
		 /// <summary>
		 /// In black mode this also styles the tick labels in Arial 12 bold black, draws the axis
		 /// line black at width 2 and sets the title at 14 point. Otherwise only the title text and
		 /// a 12 point font are set, and the colours are left to the chart.
		 /// </summary>
		 public void setXLabel(Chart chart1, string newxLabel, bool bw_flag)
		 {
		 	  if( bw_flag ) 
              {
               chart1.AxisX.Font = new Font("Arial", 12, FontStyle.Bold);
               chart1.AxisX.TextColor = Color.Black;
              
                  chart1.AxisX.Title.Text = newxLabel; 
			      chart1.AxisX.Title.Font = new Font("Arial", 14, FontStyle.Bold);
			      chart1.AxisX.Title.TextColor = Color.Black;
			      
			      chart1.AxisX.Line.Color = Color.Black;
			      chart1.AxisX.Line.Width = 2;
              }

              else
              {
			   
			     chart1.AxisX.Title.Text = newxLabel; 
			     chart1.AxisX.Title.Font = new Font("Arial", 12, FontStyle.Bold);
              }
			  
		 }
		 
		 
		 /// <summary>
		 /// Mirrors setXLabel for the Y axis, with the same fonts, colours and line width in each
		 /// branch.
		 /// </summary>
		 public void setYLabel(Chart chart1, string newyLabel, bool bw_flag)
		{
			   if(bw_flag)
			   {
			             chart1.AxisY.Font = new Font("Arial", 12, FontStyle.Bold);
		                 chart1.AxisY.TextColor = Color.Black;
				        
				         chart1.AxisY.Title.Text = newyLabel;
				         chart1.AxisY.Title.Font = new Font("Arial", 14, FontStyle.Bold);
				         chart1.AxisY.Title.TextColor = Color.Black;
				       
				         chart1.AxisY.Line.Color = Color.Black;
				         chart1.AxisY.Line.Width = 2;
				        
		 		}

		        else
		          {
				        chart1.AxisY.Title.Text = newyLabel;
				        chart1.AxisY.Title.Font = new Font("Arial", 12, FontStyle.Bold);
		   		   }
		}
		 
		 public void setNames(Chart chart1, string[] newNames, int numSeries)
		 {
		 }
		 
		 
		 /// <summary>
		 /// Changes only the stored flag and does not restyle the chart. Of the constructors, only
		 /// the one without a bw_flag argument reads this field.
		 /// </summary>
		 public void setBW_flag(bool newBW_flag)
		 {
		 	  bw_flag = newBW_flag;
		 }
		 
		 /// <summary>
		 /// Fills ConstantLines[0], which must exist, with a solid black line at 140 on the X axis,
		 /// and its label carries the same value.
		 /// </summary>
		 public void setLines(Chart chart1, object[] objDetectArray)
		 {
            chart1.ConstantLines[0].Value = 140;
            chart1.ConstantLines[0].Text = "Maximum Non-Detect Value 140";
			chart1.ConstantLines[0].Color = System.Drawing.Color.Black;
			chart1.ConstantLines[0].Axis = AxisItem.X;
			chart1.ConstantLines[0].Style = System.Drawing.Drawing2D.DashStyle.Solid;
			chart1.ConstantLines[0].TextColor = System.Drawing.Color.Black;


		 }


        public void setNDData(object[] newNDData)
		 {
		    NDData = newNDData;
		 }


		 /// <summary>
		 /// Reads and writes the field only; the chart's title is changed through setTitle.
		 /// </summary>
		 public string Title 
		 {
			get { return title; }
			set { title = value; }
		 }
		 
		 
		 public string XLabel 
		 {
			get { return xLabel; }
			set { xLabel = value; }
		 }



		 public string YLabel 
		 {
			get { return yLabel; }
			set { yLabel = value; }
		 }



		 /// <summary>
		 /// Backed by objData, which is a different field from the objYData that the constructors
		 /// and LoadYValuesArray(object[]) fill.
		 /// </summary>
		 public object[] DataArray 
		 {
			get { return objData; }
			set { objData = value; }
		 }

		 public string[] NamesArray 
		 {
			get { return Names; }
			set { Names =  value; }
		 }


		 public bool BW_flags
		 {
		 	get {return bw_flag;}
		 	set {bw_flag = value;}
		 }

        public int Bins
        {
            get { return nBins; }
            set { nBins = value; }
        }


		 public object[] NdDataArray 
		 {
			get { return NDData; }
			set { NDData = value; }
		 }
		 
	
		 
		 public object[] LinesArray 
		 {
			get { return Lines; }
			set { Lines = value; }
		 }

		 
		 /// <summary>
		 /// The double[] overloads keep numeric data in XData, YData and ZData, which are separate
		 /// from the object[] fields.
		 /// </summary>
		 public void LoadXValuesArray( params double[] XData)
		 {
			
		 	this.XData = XData;
		 }
		 
		 public void LoadYValuesArray( params double[] YData)
		 {
		    
		 	this.YData = YData;
		 	
		 }
		 
		 public void LoadZValuesArray( params double[] ZData)
		 {
			
		 	this.ZData = ZData;	
		 }





	}


}
