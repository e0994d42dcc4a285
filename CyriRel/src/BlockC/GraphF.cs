/*
 * Turns series of numbers held in a GraphF instance into ChartFX statistical charts: histograms,
 * box plots, and Q-Q style scatter or regression plots, optionally with per-point detect flags.
 * Callers first load index-aligned per-series data (X, Y, detect flags, legend names, analysis
 * studies) through the Load methods, then call one Draw method on a Chart. Each Draw method opens
 * the chart's data buffers, pads every series to a common length, writes the points and closes the
 * buffers. It then picks a gallery through a Statistics object and applies title, axis, legend,
 * tooltip and range styling in colour or black-and-white. The Q-Q draws first compact the stored
 * arrays through PostData, so drawing also changes the fields.
 */
namespace BlockC
{
	#region using directives

	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using SysaVo.ChartFX;
	using SysaVo.ChartFX.Statistical.WinForms;
	using System.Collections;

	#endregion

	/// <summary>
	/// Holds the data for one chart as parallel arrays in which index i of every array belongs to
	/// series i. The Draw methods cast each X, Y and detect entry to double[], so every stored
	/// element must be a double[].
	/// </summary>
	public class GraphF
	{
        public string fileName = null;
        /// <summary>
        /// X coordinates, one double[] per series. The Q-Q draws pad shorter series with NaN and
        /// use the longest X series to size every series, Y included.
        /// </summary>
        private Object[] xValuesArray = null;
        /// <summary>
        /// Y values, one double[] per series. They are padded with 1e+108, which the range scans
        /// skip because it is not below 1e+31.
        /// </summary>
        private Object[] yValuesArray = null;
        /// <summary>
        /// Per-point detect flags read by the two Detects draws, aligned with the X and Y arrays. A
        /// value of exactly 1.0 keeps the series marker; any other value, including the NaN
        /// padding, gives a smaller red marker.
        /// </summary>
        private Object[] dxyValuesArray = null;
        /// <summary>
        /// Legend text per series, indexed like the Y arrays; every series index a Draw method
        /// reads must exist here.
        /// </summary>
        private string[] seriesLegendNames = null;        
        /// <summary>
        /// Studies shown in the statistics legend box by the Q-Q draws. PostData indexes this array
        /// alongside X, so it must be non-null and at least as long as the X array.
        /// </summary>
        private AnalysisStudy[] analysisStudyArray = null;

        /// <summary>
        /// Stores the given name; all data arrays stay null until the Load methods fill them.
        /// </summary>
        public GraphF(string filename)
		{
            this.fileName = filename;
		}

        /// <summary>
        /// Leaves every field null, so the Load methods must run before any Draw method.
        /// </summary>
        public GraphF()
        {
            // constructor
        }

        //parameter can be an array
        public void LoadXValuesArray(params Object[] xValuesArray)
        {
            // The parameter is params Object[], so an Object[] argument is stored as the array
            // itself. A lone double[] argument is not convertible to Object[] and is wrapped as a
            // single series instead. The Y and detect loaders below behave the same way.
            this.xValuesArray = xValuesArray;
        }

        //parameter can be an array
        public void LoadYValuesArray(params Object[] yValuesArray)
        {
            this.yValuesArray = yValuesArray;
        }

        //parameter can be an array
        public void LoadDXYValuesArray(params Object[] dxyValuesArray)
        {
            this.dxyValuesArray = dxyValuesArray;
        }

        /// <summary>
        /// The array reference is kept, not copied. PostData later replaces the field with a new
        /// compacted array but leaves the caller's array untouched.
        /// </summary>
        public void LoadLegendNames(params string[] legendNames)
        {
            this.seriesLegendNames = legendNames;
        }

        /// <summary>
        /// Each AnalysisStudy supplies the items that LoadAS turns into legend-box studies.
        /// </summary>
        public void LoadASArray(params AnalysisStudy[] analysisStudyArray)
        {
            this.analysisStudyArray = analysisStudyArray;
        }

        /// <summary>
        /// Returns the length of the longest series by casting each entry to double[]. An empty
        /// outer array gives 0, and a null entry throws when its Length is read. Example: series of
        /// lengths 3, 7 and 5 give 7.
        /// </summary>
        private int getMaxCount(Object[] ValuesArray)
        {
            int maxCount = 0;
            for (int i = 0; i < ValuesArray.Length; i++)
            {
                double[] ary = (double[])ValuesArray[i];
                if (ary.Length > maxCount)
                {
                    maxCount = ary.Length;
                }
            }
            return maxCount;
        }

        /// <summary>
        /// Writes one chart series per Y array, padding all to the longest, and shows them with the
        /// statistical Histogram gallery. The X axis is hidden, and the 3-D view is used only when
        /// there is more than one series.
        /// </summary>
        public void DrawHistogramPlot(Chart chart1, string title, string xLabel, string yLabel, bool BW_Flag)
        {
            // Needs yValuesArray and seriesLegendNames loaded. No PostData compaction runs here,
            // so every Y entry must be a non-null double[].
            int seriesCount = yValuesArray.Length;
            int maxCount = getMaxCount(yValuesArray);

            // add data
            double minY = double.MaxValue, maxY = double.MinValue;

            // Opens the value buffer for seriesCount series with a point count of -1. Every Value
            // write below must happen before the matching CloseData(COD.Values).
            chart1.OpenData(COD.Values, seriesCount, -1);
            for (int i = 0; i < seriesCount; i++)
            {
                double[] valuesArray0, valuesArray;
                // Shorter series get 1e+108 in their missing tail. Example: lengths 4 and 6 make
                // the first series [a, b, c, d, 1e+108, 1e+108]. A series already at maxCount is
                // used as-is, so a 1e+31 inside it is not replaced.
                PadArray((double[])yValuesArray[i], out valuesArray0, maxCount, 1e+108);
                
                valuesArray = valuesArray0;
                                
                //move through the array and find minimum and maximum point values
                for (int j = 0; j < valuesArray.Length; j++)
                {
                    // Every padded point is written to the chart, including the 1e+108 fill
                    // values.
                    chart1.Value[i, j] = valuesArray[j];                    
                    if (valuesArray[j] < 1e+31)
                    {
                        if (!double.IsNaN(valuesArray[j]) && valuesArray[j] < minY)
                        {
                            minY = valuesArray[j];
                        }
                        if (!double.IsNaN(valuesArray[j]) && valuesArray[j] > maxY)
                        {
                            maxY = valuesArray[j];
                        }
                    }
                }
                // The histogram sets legend text through Series[i].Legend, while the other draws
                // use SerLeg[i].
                chart1.Series[i].Legend = seriesLegendNames[i];
            }
            // close data
            chart1.CloseData(COD.Values);
            // specify gallery               
            Statistics statistics1 = new Statistics();
            // The Statistics object is bound to the chart before its gallery is taken. Every Draw
            // method follows this order.
            statistics1.Chart = chart1;
            chart1.GalleryObj = statistics1.Gallery.Histogram;
            // 3-D is switched on first; for a single series both View3D and Chart3D are turned
            // off, so one histogram draws flat.
            chart1.View3D = true;
            
            if(seriesCount==1)
            {
                chart1.View3D = false;
                chart1.Chart3D = false;
            }

            // Black-and-white styling uses a black bold Arial title at 18, axis labels at 12, axis
            // titles at 14, 2-pixel black axis lines and black secondary-Y text. The colour branch
            // uses the brown title and plain axis titles from ChangeT, ChangeX and ChangeY.
            if (BW_Flag)
            {                
                chart1.Titles[0].Text = title;
                chart1.Titles[0].Font = new Font("Arial", 18, FontStyle.Bold);
                chart1.Titles[0].TextColor = Color.Black;
                                                              
                chart1.AxisX.Font = new Font("Arial", 12, FontStyle.Bold);
                chart1.AxisX.TextColor = Color.Black;
                chart1.AxisX.Title.Text = xLabel;
                chart1.AxisX.Title.Font = new Font("Arial", 14, FontStyle.Bold);
                chart1.AxisX.Title.TextColor = Color.Black;
                chart1.AxisX.Line.Color = Color.Black;
                chart1.AxisX.Line.Width = 2;

                chart1.AxisY.Font = new Font("Arial", 12, FontStyle.Bold);
                chart1.AxisY.TextColor = Color.Black;

                chart1.AxisY2.Font = new Font("Arial", 12, FontStyle.Bold);
                chart1.AxisY2.TextColor = Color.Black;

                chart1.AxisY.Title.Text = yLabel;
                chart1.AxisY.Title.Font = new Font("Arial", 14, FontStyle.Bold);
                chart1.AxisY.Title.TextColor = Color.Black;
                chart1.AxisY.Line.Color = Color.Black;
                chart1.AxisY.Line.Width = 2;

                chart1.SerLegBoxObj.Font = new Font("Arial", 14, FontStyle.Bold);
                chart1.SerLegBoxObj.TextColor = Color.Black;
                chart1.SerLegBoxObj.Alignment = SysaVo.ChartFX.ToolAlignment.TopLeft;
                
            }
            else
            {
                ChangeT(chart1, title);
                ChangeX(chart1, xLabel);
                ChangeY(chart1, yLabel);                                
                chart1.SerLegBoxObj.Alignment = SysaVo.ChartFX.ToolAlignment.TopLeft;
            }


            // One decimal and autoscale are set on the X labels before the X axis is hidden.
            chart1.AxisX.LabelsFormat.Decimals = 1;

            chart1.AxisX.AutoScale = true;
            chart1.AxisX.Visible = false;
            
            // HISTOGRAM leaves the tooltip mask as the chart already has it.
            ChangeTM(chart1,ChartType.HISTOGRAM);

        }

        /// <summary>
        /// Draws one box per Y series with the statistical BoxPlot gallery (not notched, outliers
        /// shown), plus up to five horizontal reference lines on the Y axis. AddLine, AddLineLabel
        /// and AddLineValue must each hold at least four entries. A fifth line is drawn whenever
        /// AddLine holds more than four, and then the other two arrays need five.
        /// </summary>
        public void DrawBoxPlot(Chart chart1, string title, string xLabel, string yLabel, 
            bool BW_Flag, bool[] AddLine, string[] AddLineLabel, double[] AddLineValue)
        {
            int seriesCount = this.yValuesArray.Length;
            
            // add data
            chart1.OpenData(COD.Values, seriesCount, -1);
            // Series are padded with 1e+108 to the longest Y series, as in the histogram.
            int maxCount = this.getMaxCount(this.yValuesArray);
            for (int i = 0; i < seriesCount; i++)
            {
                double[] valuesArray0, valuesArray;
                this.PadArray((double[])yValuesArray[i], out valuesArray0, maxCount, 1e+108);

                valuesArray = valuesArray0;
                for (int j = 0; j < valuesArray.Length; j++)
                {
                    chart1.Value[i, j] = valuesArray[j];
                }
                // SerLeg sets each series' legend text, although the series legend box is switched
                // off further down.
                chart1.SerLeg[i] = this.seriesLegendNames[i];
            }
            // close data
            chart1.CloseData(COD.Values);
            // specify gallery
            Statistics statistics1 = new Statistics();
            statistics1.Chart = chart1;
            // Monochrome boxes are the setting for colour mode; the black-and-white branch below
            // switches Monochrome back off and uses the Mesa palette.
            statistics1.Gallery.BoxPlot.Notched = false;
            statistics1.Gallery.BoxPlot.Monochrome = true;
            statistics1.Gallery.BoxPlot.ShowOutliers = true;
            
            chart1.GalleryObj = statistics1.Gallery.BoxPlot;
            chart1.SerLegBox = false;
                        

            //set up constant lines
            chart1.OpenData(COD.ConstantLines, 5, 0);
            // The fifth line depends only on AddLine's length, not on the value of AddLine[4]. It
            // is solid and black in both modes.
            if (AddLine.Length > 4)
            {
                ConstantLine constL5 = new ConstantLine();
                // The variable is repointed to the chart's own entry, so the settings below change
                // the chart's line at index 4, not the object constructed just above. The other
                // four blocks work the same way.
                constL5 = chart1.ConstantLines[4];
                constL5.Axis = SysaVo.ChartFX.AxisItem.AxisY;
                constL5.Style = System.Drawing.Drawing2D.DashStyle.Solid;
                constL5.Value = AddLineValue[4];
                constL5.Text = AddLineLabel[4];
                constL5.TextColor = Color.Black;
                constL5.Color = Color.Black;
            }
            if (AddLine[0])
            {
                ConstantLine constL1 = new ConstantLine();
                constL1 = chart1.ConstantLines[0];
                constL1.Axis = SysaVo.ChartFX.AxisItem.AxisY;
                constL1.Style = System.Drawing.Drawing2D.DashStyle.Solid;
                constL1.Value = AddLineValue[0];
                constL1.Text = AddLineLabel[0];
                if(BW_Flag)
                {
                    constL1.TextColor = Color.Black;
                    constL1.Color = Color.Black;
                }
                else
                {
                    constL1.TextColor = Color.Red;
                    constL1.Color = Color.Red;
                }
                
            }
            if (AddLine[1])
            {
                ConstantLine constL2 = new ConstantLine();
                constL2 = chart1.ConstantLines[1];
                constL2.Axis = SysaVo.ChartFX.AxisItem.AxisY;
                constL2.Style = System.Drawing.Drawing2D.DashStyle.Dash;                
                constL2.Color = Color.Orange;
                constL2.Value = AddLineValue[1];
                constL2.Text = "                                                                                                                                                                                                                                                                  " + AddLineLabel[1];
                if (BW_Flag)
                {
                    constL2.TextColor = Color.Black;
                    constL2.Color = Color.Black;
                }
                else
                {
                    constL2.TextColor = Color.Orange;
                    constL2.Color = Color.Orange;
                }
            }
            if (AddLine[2])
            {
                ConstantLine constL3 = new ConstantLine();
                constL3 = chart1.ConstantLines[2];
                constL3.Axis = SysaVo.ChartFX.AxisItem.AxisY;
                constL3.Style = System.Drawing.Drawing2D.DashStyle.DashDot;
                constL3.Value = AddLineValue[2];
                if(AddLine[3])
                {
                    constL3.Text = "                                                                                           " + AddLineLabel[2];
                }
                else
                {
                    constL3.Text = "                                                                                                                                                                       " + AddLineLabel[2];
                }
                if (BW_Flag)
                {
                    constL3.TextColor = Color.Black;
                    constL3.Color = Color.Black;
                }
                else
                {
                    constL3.TextColor = Color.Purple;
                    constL3.Color = Color.Purple;
                }
            }
            if (AddLine[3])
            {
                ConstantLine constL4 = new ConstantLine(); 
                constL4 = chart1.ConstantLines[3];
                constL4.Axis = SysaVo.ChartFX.AxisItem.AxisY;
                constL4.Style = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                constL4.Value = AddLineValue[3];
                constL4.Text = "                                                                                                                                                                                  " + AddLineLabel[3];
                if (BW_Flag)
                {
                    constL4.TextColor = Color.Black;
                    constL4.Color = Color.Black;
                }
                else
                {
                    constL4.TextColor = Color.Cyan;
                    constL4.Color = Color.Cyan;
                }
                }
            chart1.CloseData(COD.ConstantLines);


                // Widens the Y range. The top grows by a twentieth of the span, then the bottom
                // drops by a tenth of the already widened span. Example: Min 0 and Max 100 give
                // Max 105, then Min 0 - 105/10 = -10.5.
                chart1.AxisY.Max = chart1.AxisY.Max + (chart1.AxisY.Max - chart1.AxisY.Min)/20;
                chart1.AxisY.Min = chart1.AxisY.Min - (chart1.AxisY.Max - chart1.AxisY.Min)/10;
                // XOR toggles the Origin flag on both axes rather than clearing it, so applying it
                // twice to one chart restores the original style. RemoveZeroGridline does the same
                // for the Q-Q draws.
                chart1.AxisY.Style = chart1.AxisY.Style ^ AxisStyle.Origin;
                chart1.AxisX.Style = chart1.AxisX.Style ^ AxisStyle.Origin;                        

            // Black-and-white mode uses the Mesa palette, a solid scheme, non-monochrome boxes,
            // black bold text and 6-pixel rectangle markers. Colour mode uses the ChartFX5
            // palette, the shared brown-title helpers and the 5-pixel rectangles from ChangeM.
            if (BW_Flag)
            {
                chart1.Palette = "Mesa";
                statistics1.Gallery.BoxPlot.Monochrome = false;
                chart1.Scheme = Scheme.Solid;                               
                chart1.Titles[0].Text = title;                                
                chart1.Titles[0].Font = new Font("Arial", 18, FontStyle.Bold);
                chart1.Titles[0].TextColor = Color.Black;                
                chart1.AxisX.Font = new Font("Arial", 12, FontStyle.Bold);
                chart1.AxisX.TextColor = Color.Black;
                chart1.AxisX.Title.Text = xLabel;
                chart1.AxisX.Title.Font = new Font("Arial", 14, FontStyle.Bold);
                chart1.AxisX.Title.TextColor = Color.Black;
                chart1.AxisX.Line.Color = Color.Black;
                chart1.AxisX.Line.Width = 2;

                chart1.AxisY.Font = new Font("Arial", 12, FontStyle.Bold);
                chart1.AxisY.TextColor = Color.Black;
                chart1.AxisY.Title.Text = yLabel;
                chart1.AxisY.Title.Font = new Font("Arial", 14, FontStyle.Bold);
                chart1.AxisY.Title.TextColor = Color.Black;
                chart1.AxisY.Line.Color = Color.Black;
                chart1.AxisY.Line.Width = 2;
                
                chart1.SerLegBoxObj.Font = new Font("Arial", 14, FontStyle.Bold);
                chart1.SerLegBoxObj.TextColor = Color.Black;
                chart1.MarkerShape = MarkerShape.Rectangle;
                chart1.MarkerSize = 6;
            }
            else
            {
                chart1.Palette = "ChartFX5";
                ChangeT(chart1, title);
                ChangeX(chart1, xLabel);
                ChangeY(chart1, yLabel);
                ChangeM(chart1);
            } 
            
            // Box plots get the value-only tooltip mask "[Y = %v]".
            ChangeTM(chart1, ChartType.BOXPLOT);

        }

        /// <summary>
        /// Plots each series' Y values against its X values, as a scatter or with the Regression
        /// gallery when regressLine is set, and lists analysis studies in a statistics legend box.
        /// Axis limits come from a scan of all real points. Y gets a lower margin of a tenth of its
        /// span and X an upper margin of a tenth, while the X lower limit depends on Gamma_Flag.
        /// </summary>
        public void DrawQQPlot(Chart chart1, string title, string xLabel, string yLabel, bool Gamma_Flag, bool regressLine, bool bw_flag)        
        {
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;

            // Drops every series whose X array is null or empty and rewrites the fields themselves
            // through ref. After this call the stored arrays hold only the kept series, in their
            // original order.
            this.PostData(ref xValuesArray, ref yValuesArray, ref this.seriesLegendNames, ref analysisStudyArray);
            int seriesCount = this.yValuesArray.Length;
            
            // add data
            chart1.OpenData(COD.Values, seriesCount, -1);
            // X values get their own buffer; both the Value and XValue writes below happen before
            // either buffer is closed.
            chart1.OpenData(COD.XValues, seriesCount, -1);

            //pad with max count for remaining
            int maxCount = this.maxL(xValuesArray);

            for (int i = 0; i < seriesCount; i++)
            {
                double[] ary, xAry;
                // X gaps are padded with NaN and Y gaps with 1e+108. Y is sized to the longest X
                // series, so no Y array may be longer than that, or PadArray would write past its
                // new array.
                this.PadArray((double[])this.xValuesArray[i], out xAry, maxCount, double.NaN);
                this.PadArray((double[])this.yValuesArray[i], out ary, maxCount, 1e+108);
                                                
                //move through the array and find minimum and maximum point values
                for (int j = 0; j < ary.Length; j++)
                {
                    chart1.Value[i, j] = ary[j];
                    chart1.XValue[i, j] = xAry[j];
                    // A point counts toward the bounds only if it is below 1e+31 and not NaN. The
                    // 1e+108 Y padding, any remaining 1e+31 value and the NaN X padding are
                    // therefore all excluded.
                    if (ary[j] < 1e+31)
                    {
                        if (!double.IsNaN(ary[j]) && ary[j] < minY)
                        {
                            minY = ary[j];
                        }
                        if (!double.IsNaN(ary[j]) && ary[j] > maxY)
                        {
                            maxY = ary[j];
                        }

                    }
                    if (xAry[j] < 1e+31)
                    {
                        if (!double.IsNaN(xAry[j]) && xAry[j] < minX)
                        {
                            minX = xAry[j];
                        }
                        if (!double.IsNaN(xAry[j]) && xAry[j] > maxX)
                        {
                            maxX = xAry[j];
                        }
                    }
                }
                chart1.SerLeg[i] = seriesLegendNames[i];
            }
            // close data
            chart1.CloseData(COD.Values);
            chart1.CloseData(COD.XValues);

            // specify gallery
            Statistics statistics1 = new Statistics();
            statistics1.Chart = chart1;

            // Colour mode uses the background scheme, a brown bold title at 16, bold axis titles
            // at 12 and a bold legend at 10. Black-and-white mode goes through changeBW.
            if (bw_flag)
            {
                changeBW(chart1, title, xLabel, yLabel);
                chart1.SerLegBoxObj.Alignment = SysaVo.ChartFX.ToolAlignment.TopLeft;
            }
            else
            {
                chart1.Scheme = Scheme.Background;
                chart1.Titles[0].Text = title;                
                chart1.Titles[0].Font = new Font("Arial", 16, FontStyle.Bold);
                chart1.Titles[0].TextColor = Color.Brown;
                
                chart1.AxisX.Title.Text = xLabel;
                chart1.AxisX.Title.Font = new Font("Arial", 12, FontStyle.Bold);
                chart1.AxisY.Title.Text = yLabel;
                chart1.AxisY.Title.Font = new Font("Arial", 12, FontStyle.Bold);

                chart1.SerLegBoxObj.Font = new Font("Arial", 10, FontStyle.Bold);
                chart1.SerLegBoxObj.Alignment = SysaVo.ChartFX.ToolAlignment.TopLeft;
                
                
                
            }
            
            if (regressLine)
            {
                // The Regression gallery comes from the statistics extension, while Scatter is a
                // plain ChartFX gallery. Only the regression case sets the line width to 1.
                chart1.GalleryObj = statistics1.Gallery.Regression;
                chart1.LineWidth = 1;
            }
            else
            {
                chart1.GalleryObj = Gallery.Scatter;

            }


                
            // The series legend is shown, then the tooltip mask is set to "[Y = %v]" and the
            // origin style is toggled on both axes.
            chart1.SerLegBox = true;
            //change the tipMask from default tipMask to a more descriptive tipMask
            ChangeTM(chart1, ChartType.REGRESSION);
            
            //eliminate the zero axis grid lines
            RemoveZeroGridline(chart1);

            //set the min and max values for the axes
            ChangeYMin(chart1, minY - (maxY - minY)/10);
            
            // The X upper limit is maxX plus a tenth of the X span; the Y upper limit is left to
            // the chart. Example: X from -1.5 to 2 gives a maximum of 2.35.
            ChangeXMax(chart1, maxX + (maxX - minX)/10);
            
            // With Gamma_Flag the lower X limit is minX less a tenth of the span. Otherwise, when
            // minX > -maxX, the lower limit becomes -maxX. Example: -1.5 > -2, so Min is -2. When
            // minX is already at or below -maxX, the chart's own lower limit stays.
            if (Gamma_Flag)
            {
                ChangeXMin(chart1, minX - (maxX - minX) / 10);
                
            }
            else if (minX > -maxX)
            {
                ChangeXMin(chart1, -maxX);
            }

            // Tick step and decimals follow the raw X span, before any margins.
            changeXaxisPrecision(chart1, maxX - minX);
            
            
            // LoadAS reads the compacted study array, so studies belonging to dropped series are
            // not shown.
            this.LoadAS(statistics1, analysisStudyArray);
            statistics1.LegendBox = true;
            // The statistics legend box gets a wheat background, with a bold 10-point font in
            // black-and-white mode and a plain 8-point font in colour.
            statistics1.LegendBoxObj.BackColor = Color.Wheat;
            if (bw_flag)
            {
                statistics1.LegendBoxObj.Font = new Font("Arial", 10, FontStyle.Bold);
            }
            else
            {
                statistics1.LegendBoxObj.Font = new Font("Arial", 8);
            }
            
        } //end of function DrawQQPlot

        /// <summary>
        /// Follows the same data path as DrawQQPlot, with the Regression gallery chosen by
        /// Regression_Flag. The axis limits differ: the X lower limit is always minX less a tenth
        /// of the X span, and no X upper limit is set.
        /// </summary>
        public void DrawQQMultiPlot(Chart chart1, bool Regression_Flag, string title, string xLabel, string yLabel, bool BW_Flag)
        {
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            // Compacts the fields through ref exactly as in DrawQQPlot, so all later reads see
            // only series with non-empty X.
            this.PostData(ref xValuesArray, ref yValuesArray, ref seriesLegendNames, ref analysisStudyArray);
            int seriesCount = yValuesArray.Length;
            // add data
            chart1.OpenData(COD.Values, seriesCount, -1);
            chart1.OpenData(COD.XValues, seriesCount, -1);

            //pad with max count for remaining
            int maxCount = this.maxL(xValuesArray);

            for (int i = 0; i < seriesCount; i++)
            {
                double[] ary = null, xAry = null;
                this.PadArray((double[])this.xValuesArray[i], out xAry, maxCount, double.NaN);
                this.PadArray((double[])this.yValuesArray[i], out ary, maxCount, 1e+108);
                                
                //move through the array and find minimum and maximum point values
                for (int j = 0; j < ary.Length; j++)
                {
                    chart1.Value[i, j] = ary[j];
                    chart1.XValue[i, j] = xAry[j];
                    if (ary[j] < 1e+31)
                    {
                        if (!double.IsNaN(ary[j]) && ary[j] < minY)
                        {
                            minY = ary[j];
                        }
                        if (!double.IsNaN(ary[j]) && ary[j] > maxY)
                        {
                            maxY = ary[j];
                        }

                    }
                    if (xAry[j] < 1e+31)
                    {
                        if (!double.IsNaN(xAry[j]) && xAry[j] < minX)
                        {
                            minX = xAry[j];
                        }
                        if (!double.IsNaN(xAry[j]) && xAry[j] > maxX)
                        {
                            maxX = xAry[j];
                        }
                    }
                }
                chart1.SerLeg[i] = seriesLegendNames[i];
            }
            // close data
            chart1.CloseData(COD.Values);
            chart1.CloseData(COD.XValues);

            // specify gallery
            Statistics statistics1 = new Statistics();
            statistics1.Chart = chart1;
            // The Regression gallery comes from the bound Statistics object; otherwise a plain
            // scatter is used.
            if (Regression_Flag)
            {
            chart1.GalleryObj = statistics1.Gallery.Regression;
            }
            else
            {
                chart1.GalleryObj = Gallery.Scatter;
            }
            chart1.SerLegBox = true;

            if (BW_Flag)
            {
                changeBW(chart1, title, xLabel, yLabel);
                chart1.SerLegBoxObj.Alignment = SysaVo.ChartFX.ToolAlignment.TopLeft;
            }
            else
            {
                ChangeT(chart1, title);
                ChangeX(chart1, xLabel);
                ChangeY(chart1, yLabel);
                chart1.SerLegBoxObj.Alignment = SysaVo.ChartFX.ToolAlignment.TopLeft;
            }

            
            //change the tipMask from default tipMask to a more descriptive tipMask
            ChangeTM(chart1, ChartType.REGRESSION);
            
            //eliminate the zero axis grid lines
            RemoveZeroGridline(chart1);

            chart1.SerLegBoxObj.Alignment = SysaVo.ChartFX.ToolAlignment.TopLeft;
            //set the min and max values for the axes
            ChangeYMin(chart1, minY - (maxY - minY)/10);                        
            // Example: X from 0 to 5 gives a lower limit of -0.5, and Y from 10 to 30 gives a
            // lower limit of 8.
            ChangeXMin(chart1, minX - (maxX - minX)/10);

            changeXaxisPrecision(chart1, maxX - minX);
                        
            // Studies are added after all chart styling and use the compacted array.
            this.LoadAS(statistics1, analysisStudyArray);
            statistics1.LegendBox = true;
            statistics1.LegendBoxObj.BackColor = Color.Wheat;

            if (BW_Flag)
            {
                statistics1.LegendBoxObj.Font = new Font("Arial", 10, FontStyle.Bold);
            }
            else
            {
                statistics1.LegendBoxObj.Font = new Font("Arial", 8);
            }
                        
        } //end of function DrawQQMultiPlot

        /// <summary>
        /// Draws a Q-Q plot in which every point also carries a detect flag. A flag of 1.0 keeps
        /// the series marker, and anything else draws the point red and one size smaller. If any
        /// such point is drawn, a note is appended to the X-axis title.
        /// </summary>
        public void DrawQQPlotDetects(Chart chart1, string title, string xLabel, string yLabel, bool regressLine, bool BW_Flag)
        {
            bool red_flag = false;
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;                        
            // The five-array PostData overload also compacts the detect arrays, so X, Y, detect
            // flags, legends and studies stay index-aligned.
            this.PostData(ref xValuesArray, ref yValuesArray, ref dxyValuesArray, ref seriesLegendNames, ref analysisStudyArray);
            short ms;
            int seriesCount = this.yValuesArray.Length;

            // add data
            chart1.OpenData(COD.Values, seriesCount, -1);
            chart1.OpenData(COD.XValues, seriesCount, -1);

            //pad with max count for remaining
            int maxCount = this.maxL(xValuesArray);

            for (int i = 0; i < seriesCount; i++)
            {
                double[] ary, xAry, dxyAry;
                this.PadArray((double[])this.xValuesArray[i], out xAry, maxCount, double.NaN);
                this.PadArray((double[])this.yValuesArray[i], out ary, maxCount, 1e+108);
                // Detect flags are padded with NaN. Padded positions therefore fall into the
                // non-1.0 branch and get the small red marker.
                this.PadArray((double[])this.dxyValuesArray[i], out dxyAry, maxCount, double.NaN);
                // The marker size is read from the series before any of its points change, so each
                // point's size is based on the series value.
                ms = chart1.Series[i].MarkerSize;

                // Recolours a red series to plum, leaving red to the flagged points set below.
                if (chart1.Series[i].Color == Color.Red)
                {
                    chart1.Series[i].Color = Color.Plum;
                }


                for (int j = 0; j < ary.Length; j++)
                {
                    chart1.Value[i, j] = ary[j];
                    chart1.XValue[i, j] = xAry[j];
                    if (ary[j] < 1e+31)
                    {
                        if (!double.IsNaN(ary[j]) && ary[j] < minY)
                        {
                            minY = ary[j];
                        }
                        if (!double.IsNaN(ary[j]) && ary[j] > maxY)
                        {
                            maxY = ary[j];
                        }

                    }
                    if (xAry[j] < 1e+31)
                    {
                        if (!double.IsNaN(xAry[j]) && xAry[j] < minX)
                        {
                            minX = xAry[j];
                        }
                        if (!double.IsNaN(xAry[j]) && xAry[j] > maxX)
                        {
                            maxX = xAry[j];
                        }
                    }

                    // The test is exact equality with 1.0, so values such as 0.0, 2.0 or NaN all
                    // take the red branch.
                    if (dxyAry[j] == 1.0)
                    {
                        chart1.Point[i, j].MarkerSize = ms;
                    }
                    else
                    {
                        // MarkerSize is a short, hence the cast. Example: a series size of 5 gives
                        // flagged points a size of 4.
                        chart1.Point[i, j].MarkerSize = (short)(ms - 1);
                        chart1.Point[i, j].Color = Color.Red;
                        red_flag = true;
                    }

                }
                chart1.SerLeg[i] = seriesLegendNames[i];
            }
            // close data
            chart1.CloseData(COD.Values);
            chart1.CloseData(COD.XValues);

            // specify gallery
            Statistics statistics1 = new Statistics();
            statistics1.Chart = chart1;
            if (regressLine)
            {
                chart1.GalleryObj = statistics1.Gallery.Regression;
            }
            else
            {
                chart1.GalleryObj = Gallery.Scatter;
            }
            chart1.SerLegBox = true;



            if (red_flag)
            {
                // The note goes on a second line of the axis title via \r\n. It is added before
                // styling, so both the colour and black-and-white paths show it.
                xLabel = xLabel + "\r\nNDs Displayed in smaller font and red color";
            }

            if (BW_Flag)
            {
                changeBW(chart1, title, xLabel, yLabel);
            }
            else
            {
                ChangeT(chart1, title);
                ChangeX(chart1, xLabel);
                ChangeY(chart1, yLabel);
            }
            
            //change the tipMask from default tipMask to a more descriptive tipMask
            ChangeTM(chart1, ChartType.REGRESSION);


            // Only the lower limits are set here: each is the smallest real value less a tenth of
            // its span.
            ChangeYMin(chart1, minY - (maxY - minY) / 10);            
            ChangeXMin(chart1, minX - (maxX - minX) / 10);

            //eliminate the zero axis grid lines
            RemoveZeroGridline(chart1);

            // Tick step and decimals follow the raw X span.
            changeXaxisPrecision(chart1, maxX - minX);

            this.LoadAS(statistics1, analysisStudyArray);
            statistics1.LegendBox = true;
            statistics1.LegendBoxObj.BackColor = Color.Wheat;
            chart1.SerLegBoxObj.Alignment = SysaVo.ChartFX.ToolAlignment.TopLeft;

            if (BW_Flag)
            {
                statistics1.LegendBoxObj.Font = new Font("Arial", 10, FontStyle.Bold);
            }
            else
            {
                statistics1.LegendBoxObj.Font = new Font("Arial", 8);
            }

        } //end of function DrawQQPlotDetects

        /// <summary>
        /// Works like DrawQQPlotDetects, but no note is added to the X title. The X axis follows
        /// DrawQQPlot's non-gamma rule: the upper limit is raised by a tenth of the span, and the
        /// lower limit is set to -maxX when minX &gt; -maxX.
        /// </summary>
        public void DrawQQMultiPlotDetects(Chart chart1, bool Regression_Flag, string title, string xLabel, string yLabel, bool BW_Flag)
        {
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            this.PostData(ref xValuesArray, ref yValuesArray, ref dxyValuesArray, ref seriesLegendNames, ref analysisStudyArray);
            short ms;
            int seriesCount = yValuesArray.Length;
            // add data
            chart1.OpenData(COD.Values, seriesCount, -1);
            chart1.OpenData(COD.XValues, seriesCount, -1);

            //pad with max count for remaining
            int maxCount = this.maxL(xValuesArray);

            for (int i = 0; i < seriesCount; i++)
            {
                double[] ary = null, xAry = null, dxyAry = null;
                this.PadArray((double[])this.xValuesArray[i], out xAry, maxCount, double.NaN);
                this.PadArray((double[])this.yValuesArray[i], out ary, maxCount, 1e+108);
                this.PadArray((double[])this.dxyValuesArray[i], out dxyAry, maxCount, double.NaN);
                // Each point's size is based on the marker size the series had before this loop.
                ms = chart1.Series[i].MarkerSize;

                if (chart1.Series[i].Color == Color.Red)
                {
                    chart1.Series[i].Color = Color.Plum;
                }


                for (int j = 0; j < ary.Length; j++)
                {
                    chart1.Value[i, j] = ary[j];
                    chart1.XValue[i, j] = xAry[j];
                    if (ary[j] < 1e+31)
                    {
                        if (!double.IsNaN(ary[j]) && ary[j] < minY)
                        {
                            minY = ary[j];
                        }
                        if (!double.IsNaN(ary[j]) && ary[j] > maxY)
                        {
                            maxY = ary[j];
                        }

                    }
                    if (xAry[j] < 1e+31)
                    {
                        if (!double.IsNaN(xAry[j]) && xAry[j] < minX)
                        {
                            minX = xAry[j];
                        }
                        if (!double.IsNaN(xAry[j]) && xAry[j] > maxX)
                        {
                            maxX = xAry[j];
                        }
                    }

                    // As in DrawQQPlotDetects, only an exact 1.0 keeps the normal marker; NaN
                    // padding and every other value get the smaller red one.
                    if (dxyAry[j] == 1.0)
                    {
                        chart1.Point[i, j].MarkerSize = ms;
                    }
                    else
                    {
                        chart1.Point[i, j].MarkerSize = (short)(ms - 1);
                        chart1.Point[i, j].Color = Color.Red;
                    }

                }
                chart1.SerLeg[i] = seriesLegendNames[i];
            }
            // close data
            chart1.CloseData(COD.Values);
            chart1.CloseData(COD.XValues);

            // specify gallery
            Statistics statistics1 = new Statistics();
            statistics1.Chart = chart1;
            if (Regression_Flag)
            {
            chart1.GalleryObj = statistics1.Gallery.Regression;
            }
            else
            {
                chart1.GalleryObj = Gallery.Scatter;
            }
            chart1.SerLegBox = true;
                        
            if (BW_Flag)
            {
                changeBW(chart1, title, xLabel, yLabel);
            }
            else
            {
                ChangeT(chart1, title);
                ChangeX(chart1, xLabel);
                ChangeY(chart1, yLabel);
            }

            //change the tipMask from default tipMask to a more descriptive tipMask
            ChangeTM(chart1, ChartType.REGRESSION);

            // Y gets only a lower limit, a tenth of its span below the smallest real value.
            ChangeYMin(chart1, minY - (maxY - minY) / 10);
            ChangeXMax(chart1, maxX + (maxX - minX) / 10);
            // Example: X from -1 to 3 gives an upper limit of 3.4, and since -1 > -3 the lower
            // limit becomes -3.
            if (minX > -maxX)
            {
               ChangeXMin(chart1, -maxX);
            }

            //eliminate the zero axis grid lines
            RemoveZeroGridline(chart1);

            changeXaxisPrecision(chart1, maxX - minX);
            // Studies come from the compacted array that PostData produced.
            this.LoadAS(statistics1, analysisStudyArray);
            statistics1.LegendBox = true;
            statistics1.LegendBoxObj.BackColor = Color.Wheat;
            chart1.SerLegBoxObj.Alignment = SysaVo.ChartFX.ToolAlignment.TopLeft;
            if (BW_Flag)
            {
                statistics1.LegendBoxObj.Font = new Font("Arial", 10, FontStyle.Bold);
            }
            else
            {                
                statistics1.LegendBoxObj.Font = new Font("Arial", 8);
            }


        } //end of function DrawQQMultiPlotDetects

        /// <summary>
        /// Adds one study to the statistics panel per item, in list order, all at the top left.
        /// TITLE, NAME_VALUE and MESSAGE items are added, and items of any other type are skipped.
        /// The array must be non-null.
        /// </summary>
        private void LoadAS(Statistics statistics1, AnalysisStudy[] analysisStudyArray)
        {
            // studyID is declared once but gets a new Study for each NAME_VALUE item, so studies
            // already added are not changed later.
            Study studyID;            
            // An empty study array adds nothing. Each study's list is walked in order and must be
            // non-null.
            foreach (AnalysisStudy studyA in analysisStudyArray)
            {
                foreach (AnalysisStudy.ITEMS text in studyA.list)
                {
                    
                    if (text.type == BlockC.AnalysisStudy.Type.TITLE)
                    {
                        // TITLE items become a StudyCustom carrying only text. NAME_VALUE items
                        // become a custom Study with text and dataValue, and MESSAGE items a
                        // custom Study with text only.
                        StudyCustom study1 = new StudyCustom(StudyLocation.TopLeft, text.text);
                        statistics1.Studies.Add(study1);
                    }
                    if (text.type == BlockC.AnalysisStudy.Type.NAME_VALUE)
                    {
                        studyID = new Study(StudyType.Custom, StudyLocation.TopLeft);
                        studyID.Text = text.text;
                        studyID.Value = text.dataValue;                        
                        statistics1.Studies.Add(studyID);
                    }
                    if (text.type == BlockC.AnalysisStudy.Type.MESSAGE)
                    {
                        Study studyMessage = new Study(StudyType.Custom, StudyLocation.TopLeft);
                        studyMessage.Text = text.text;
                        statistics1.Studies.Add(studyMessage);
                    }
                }            
                
            }
        } //end of function LoadAS

        /// <summary>
        /// Gives the same result as getMaxCount but uses foreach, whose implicit cast to double[]
        /// throws for any other element type. A null element throws when its Length is read.
        /// </summary>
        private int maxL(Object[] objArray)
        {
            int maxL = 0;
            foreach (double[] arrayEach in objArray)
            {
                if (maxL < arrayEach.Length)
                {
                    maxL = arrayEach.Length;
                }
            }
            return maxL;
        }

        /// <summary>
        /// Returns originalArray itself when it already has maxCount entries, with no values
        /// altered. Otherwise it builds a new array of maxCount entries, copying values, replacing
        /// each exact 1e+31 with padValue and filling the tail with padValue. Example: [2, 1e+31,
        /// 5] padded to 5 with NaN gives [2, NaN, 5, NaN, NaN]. originalArray must not be longer
        /// than maxCount.
        /// </summary>
        private void PadArray(double[] originalArray, out double[] paddedArray, int maxCount, double padValue)
        {
            if (originalArray.Length == maxCount)
            {
                paddedArray = originalArray;
            }
            else
            {
                paddedArray = new double[maxCount];
                int j = 0;
                for (; j < originalArray.Length; j++)
                {
                    // Exact comparison: only the value 1e+31 itself is replaced, not larger values
                    // such as 1e+108.
                    if (originalArray[j] != 1e+31)
                    {
                        paddedArray[j] = originalArray[j];
                    }
                    else
                    {
                        paddedArray[j] = (double)padValue;
                    }
                }
                for (; j < maxCount; j++)
                {
                    paddedArray[j] = (double)padValue;
                }
            }
        }

        private static void ChangeYMax(Chart chart1, double maximum)
        {
            chart1.AxisY.Max = maximum;
        }

        /// <summary>
        /// Sets the lower Y limit directly; callers pass the smallest real Y less a tenth of the Y
        /// span.
        /// </summary>
        private static void ChangeYMin(Chart chart1, double minimum)
        {
            chart1.AxisY.Min = minimum;
        }

        private static void ChangeXMax(Chart chart1, double maximum)
        {
            chart1.AxisX.Max = maximum;
        }

        /// <summary>
        /// Callers pass either minX less a tenth of the span or -maxX, depending on the draw
        /// method.
        /// </summary>
        private static void ChangeXMin(Chart chart1, double minimum)
        {
            chart1.AxisX.Min = minimum;
        }

        /// <summary>
        /// Each call toggles the Origin flag on both axes, so a second call on the same chart turns
        /// it back.
        /// </summary>
        private static void RemoveZeroGridline(Chart chart1)
        {
            chart1.AxisX.Style = chart1.AxisX.Style ^ AxisStyle.Origin;
            chart1.AxisY.Style = chart1.AxisY.Style ^ AxisStyle.Origin;                        
        }

        /// <summary>
        /// Colour-mode title: bold Arial at 16 in brown.
        /// </summary>
        private static void ChangeT(Chart chart1, string label)
        {
            chart1.Titles[0].Text = label;            
            chart1.Titles[0].Font = new Font("Arial", 16, FontStyle.Bold);
            chart1.Titles[0].TextColor = System.Drawing.Color.Brown;
        }

        /// <summary>
        /// Colour-mode X-axis title in bold Arial at 12, leaving label colours as they are.
        /// </summary>
        private static void ChangeX(Chart chart1, string xLabel)
        {
            chart1.AxisX.Title.Text = xLabel;            
            chart1.AxisX.Title.Font = new Font("Arial", 12, FontStyle.Bold);
        }

        private static void ChangeY(Chart chart1, string yLabel)
        {
            chart1.AxisY.Title.Text = yLabel;            
            chart1.AxisY.Title.Font = new Font("Arial", 12, FontStyle.Bold);
        }

        /// <summary>
        /// Colour-mode box-plot markers: 5-pixel rectangles, one size smaller than in
        /// black-and-white mode.
        /// </summary>
        private static void ChangeM(Chart chart1)
        {                       
            chart1.MarkerShape = MarkerShape.Rectangle;
            chart1.MarkerSize = 5;    
        }

        /// <summary>
        /// Applies the black-and-white pattern scheme, a black bold title at 18, axis labels at 10,
        /// axis titles at 14, 2-pixel black axis lines and a bold 14-point legend at top left.
        /// Unlike the inline black-and-white styling in the histogram and box plot, it does not set
        /// axis label or axis title text colours.
        /// </summary>
        private static void changeBW(Chart chart1, string title, string xLabel, string yLabel)
        {
            chart1.Scheme = Scheme.BWPattern;
            chart1.Titles[0].Text = title;
            chart1.Titles[0].Font = new Font("Arial", 18, FontStyle.Bold);
            chart1.Titles[0].TextColor = Color.Black;            
            chart1.AxisX.Font = new Font("Arial", 10, FontStyle.Bold);
            chart1.AxisX.Title.Text = xLabel;
            chart1.AxisX.Title.Font = new Font("Arial", 14, FontStyle.Bold);
            chart1.AxisX.Line.Color = Color.Black;
            chart1.AxisX.Line.Width = 2;

            chart1.AxisY.Font = new Font("Arial", 10, FontStyle.Bold);
            chart1.AxisY.Title.Text = yLabel;
            chart1.AxisY.Title.Font = new Font("Arial", 14, FontStyle.Bold);
            chart1.AxisY.Line.Color = Color.Black;
            chart1.AxisY.Line.Width = 2;

            chart1.SerLegBoxObj.Font = new Font("Arial", 14, FontStyle.Bold);            
            chart1.SerLegBoxObj.Alignment = SysaVo.ChartFX.ToolAlignment.TopLeft;
        }

        /// <summary>
        /// BOXPLOT and REGRESSION get the same value-only mask, and SCATTERPLOT adds the X value.
        /// HISTOGRAM keeps whatever mask the chart already has, and any other ChartType throws.
        /// </summary>
        private static void ChangeTM(Chart chart1, ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.HISTOGRAM:
                    break;

                case ChartType.BOXPLOT:
                    chart1.TipMask = "[Y = %v]";
                    break;
                    
                case ChartType.REGRESSION:
                    chart1.TipMask = "[Y = %v]";
                    break;
                    
                case ChartType.SCATTERPLOT:
                    chart1.TipMask = "[X = %x, Y = %v]";
                    break;
                    
                default:
                    throw new System.Exception();

            }
        }

        /// <summary>
        /// Keeps series i only when its X entry is non-null with at least one value, copying the
        /// matching Y, study and legend entries. It then replaces all four ref arrays with new
        /// arrays sized to the kept count. The test looks only at X, so a null or empty Y beside a
        /// valid X is kept. Example: X entries [a, null, empty, b] keep indexes 0 and 3 and give
        /// arrays of length 2.
        /// </summary>
        public void PostData(ref Object[] objXArray, ref Object[] objYArray, ref string[] legendNames, ref AnalysisStudy[] analysisStudyArray)
        {
            
            ArrayList tempXArrayList = new ArrayList();
            ArrayList tempYArrayList = new ArrayList();
            ArrayList tempASArray = new ArrayList();
            ArrayList templegendNames = new ArrayList();

            //add those objects in X and Y that are not objects of null or zero length to new arraylist
            for (int i = 0; i < objXArray.Length; i++)
            {                
                // The cast throws if a non-null X entry is not a double[]. Y, study and legend
                // arrays must be at least as long as X.
                if (objXArray[i] != null && ((double[])objXArray[i]).Length != 0)
                {
                    tempXArrayList.Add(objXArray[i]);
                    tempYArrayList.Add(objYArray[i]);
                    tempASArray.Add(analysisStudyArray[i]);
                    templegendNames.Add(legendNames[i]);
                }
            }

            //create new array from arraylist
            int count = tempXArrayList.Count;
            // Assigning the ref parameters replaces the caller's variables; the Draw methods pass
            // fields, so the fields end up holding these new arrays.
            objXArray = new object[count];
            objYArray = new object[count];
            analysisStudyArray = new AnalysisStudy[count];
            legendNames = new string[count];


            for (int i = 0; i < count; i++)
            {
                objXArray[i] = tempXArrayList[i];
                objYArray[i] = tempYArrayList[i];
                legendNames[i] = ((string)templegendNames[i]);
                analysisStudyArray[i] = ((AnalysisStudy)tempASArray[i]);                
            }            
        } //end of function PostData

        /// <summary>
        /// Picks decimals and tick step from the first span threshold the X span falls below,
        /// always with number format and 45-degree labels. A span of 20000 or more, or NaN, leaves
        /// the axis untouched. Example: a span of 3.2 is not below 2.5 but is below 5, giving one
        /// decimal and a step of 0.5.
        /// </summary>
        private static void changeXaxisPrecision(Chart chart1, double range)
        {

            if (range < 0.025)
            {
                // Below 0.025 the ticks are 0.002 apart with three decimals, the finest setting.
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 3;
                chart1.AxisX.Step = 0.002;
                chart1.AxisX.LabelAngle = ((short)(45));
            }
            else if (range < 0.05)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 3;
                chart1.AxisX.Step = 0.005;
                chart1.AxisX.LabelAngle = ((short)(45));

            }
            else if (range < 0.1)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 2;
                chart1.AxisX.Step = 0.01;
                chart1.AxisX.LabelAngle = ((short)(45));

            }
            else if (range < 0.25)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 2;
                chart1.AxisX.Step = 0.02;
                chart1.AxisX.LabelAngle = ((short)(45));


            }
            else if (range < 0.5)
            {
                
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 2;
                chart1.AxisX.Step = 0.05;
                chart1.AxisX.LabelAngle = ((short)(45));


            }
            else if (range < 1)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 1;
                chart1.AxisX.Step = 0.1;
                chart1.AxisX.LabelAngle = ((short)(45));


            }
            else if (range < 2.5)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 1;
                chart1.AxisX.LabelAngle = ((short)(45));
                chart1.AxisX.Step = 0.2;
                

            }
            else if (range < 5)
            {

                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 1;
                chart1.AxisX.Step = 0.5;
                chart1.AxisX.LabelAngle = ((short)(45));

            }
            else if (range < 20)
            {
                // From a span of 5 upward the labels are whole numbers, and the step grows tenfold
                // with each band: 1, 10, 100 and 1000.
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 1;

                chart1.AxisX.LabelAngle = ((short)(45));
            }
            else if (range < 200)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 10;

                chart1.AxisX.LabelAngle = ((short)(45));
            }
            else if (range < 2000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 100;

                chart1.AxisX.LabelAngle = ((short)(45));
            }
            else if (range < 20000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 1000;

                chart1.AxisX.LabelAngle = ((short)(45));
            }

        } //end of function changeXaxisPrecision

        /// <summary>
        /// Applies the same X-based filter as the four-array overload and carries the detect array
        /// along, so all five arrays stay index-aligned. objDXYArray must be at least as long as X.
        /// </summary>
        public void PostData(ref Object[] objXArray, ref Object[] objYArray, ref Object[] objDXYArray, ref string[] legendNames, ref AnalysisStudy[] analysisStudyArray)
        {

            ArrayList tempXArrayList = new ArrayList();
            ArrayList tempYArrayList = new ArrayList();
            ArrayList tempDXYArrayList = new ArrayList();
            ArrayList tempASArray = new ArrayList();
            ArrayList templegendNames = new ArrayList();

            //add those objects in X and Y that are not objects of null or zero length to new arraylist
            for (int i = 0; i < objXArray.Length; i++)
            {
                if (objXArray[i] != null && ((double[])objXArray[i]).Length != 0)
                {
                    tempXArrayList.Add(objXArray[i]);
                    tempYArrayList.Add(objYArray[i]);
                    // The detect entry is copied unchecked, so a kept series may still carry a
                    // null detect array.
                    tempDXYArrayList.Add(objDXYArray[i]);
                    tempASArray.Add(analysisStudyArray[i]);
                    templegendNames.Add(legendNames[i]);
                }
            }

            //create new array from arraylist
            int count = tempXArrayList.Count;
            objXArray = new object[count];
            objYArray = new object[count];
            objDXYArray = new object[count];
            analysisStudyArray = new AnalysisStudy[count];
            legendNames = new string[count];


            for (int i = 0; i < count; i++)
            {
                objXArray[i] = tempXArrayList[i];
                objYArray[i] = tempYArrayList[i];
                objDXYArray[i] = tempDXYArrayList[i];
                legendNames[i] = ((string)templegendNames[i]);
                analysisStudyArray[i] = ((AnalysisStudy)tempASArray[i]);

            }
        } //end of function PostData
        

    }
}
