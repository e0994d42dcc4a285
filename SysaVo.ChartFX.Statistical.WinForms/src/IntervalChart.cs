using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

using SysaVo.ChartFX.Extensions;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// 
	/// </summary>
	[TypeConverterAttribute (typeof (ExpandableObjectConverter))]
	public abstract partial class IntervalChart : IGalleryTypeEx, IGalleryType
	{
		#region CFX Variables

		internal Statistics				m_chartX;
		internal IGalleryType			m_implBarChart;
		internal int					m_nIntervals;
		internal IAxisBase				m_axisX;
		internal IAxisBase				m_axisY;
		internal bool					m_bDesigning;
		internal Galleries.Gallery		m_gallery;
		private IChartData				m_chart;
		private double					m_axisXmin, m_axisXmax;
		private double					m_axisXstep, m_axisXminor;
		private int						m_axisDecimals;
		private double					m_dataMin;
		private double					m_dataMax;
		private int						m_nDecimals;
		internal double					m_dWidth;
		internal double					m_valMin, m_valMax;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructs a new instance of <c>IntervalChart</c>.
		/// </summary>
		public IntervalChart () 
		{
			CFX_RESET ();
		}

		/// <summary>
		/// Initializes the class members.
		/// 
		/// Called by the constructor.
		/// </summary>
		internal void CFX_RESET ()
		{
			m_nIntervals		= 20;
			m_dataMin = double.NaN;
			// NaN means the bounds come from the overall minimum and maximum of the calculators.
			m_dataMax = double.NaN;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="statistics"></param>
		protected internal virtual void Attach(Statistics statistics)
		{
			this.m_chartX = statistics;
		}

		#endregion

		#region Persistence

		internal void Serialize(bool bSerializing,IPersistBase ipaSource)
		{
			ipaSource.Serialize("Intervals",ref this.m_nIntervals,20);
			ipaSource.Serialize("DataMin",	ref this.m_dataMin,		double.NaN);
			ipaSource.Serialize("DataMax",	ref this.m_dataMax,		double.NaN);
			ipaSource.Serialize("Decimals", ref this.m_nDecimals, 0);
		}

		#endregion

		#region IGalleryType Implementation

		void IGalleryType.Reset()
		{
			return;
		}

		int IGalleryType.GetNumSeries(int hPlot)
		{
			return 1;
		}

		object IGalleryType.GetAttr(int hPlot,GalleryAttribute galAttr,int nValue,PaintMarkBase paintMark)
		{
			return null;
		}

		GalleryProp IGalleryType.GetProperties(int hPlot)
		{
			return
				GalleryProp.ISplineDraw |
				GalleryProp.ISplineFill | 
				GalleryProp.IImplicit3DDepth | 
				GalleryProp.IPerpetualWidth;
		}

		void IGalleryType.Paint(int hPlot, PaintMarkBase paintMark, out int nSeriesSkip, out int nValuesSkip)
		{
			nSeriesSkip = nValuesSkip = 0;
		}

		#endregion

		#region IGalleryTypeEx Implementation

		void IGalleryTypeEx.Activate(int hPlot,bool bEnable,int nPoints,IChartData iData)
		{
			IAxisBase	axis	= iData.GetAxis(0);

			if (!bEnable)
			{
				m_chartX.Gallery.c_current	= Galleries.Gallery.None;
				m_chart				= null;
				iData.DualData		= false;

				axis				= iData.GetAxis(0);
				if ((axis.Style & AxisStyle.ExplicitScale) != 0)
				{
					axis.Min		= m_axisXmin;
					axis.Max		= m_axisXmax;
				}

				axis.StepBase		= m_axisXstep;
				axis.MinorStep		= m_axisXminor;
				axis.Decimals		= m_axisDecimals;
				// Keeps the decimals the user set on the interval axis so the next activation can
				// reuse them.
				this.m_nDecimals	= m_axisX.Decimals;

				this.m_axisX.Visible	= false;
				this.m_axisY.Visible	= true;

				this.m_chartX.m_iMouseX	= null;
				this.m_chartX.m_nFlag		= -1;
			}
			else
			{
				this.m_chartX.Gallery.c_current	= m_gallery;

				((ChartCore)(Chart)iData).RecalcScale();

				m_axisY				= iData.GetAxis(2);
				m_axisY.Visible		= false;
				m_axisX				= iData.GetAxis(3);
				// Axis 3 is turned into a horizontal value axis that maps data values to pixels
				// for the bins, curve and limits.
				m_axisX.YAxis		= false;
				m_axisX.Decimals	= this.m_nDecimals;
				m_axisX.Position	= AxisPosition.Near;
				
				axis				= iData.GetAxis(0);
				m_axisXmin			= axis.Min;
				m_axisXmax			= axis.Max;
				m_axisXstep			= axis.StepBase;
				m_axisXminor		= axis.MinorStep;
				m_axisDecimals		= axis.Decimals;
				// Stores the old axis 0 settings so Activate(false) can restore them; the counts
				// shown on it use no decimals.
				axis.Decimals		= 0;

				m_chart				= iData;
				this.m_chartX.m_iMouseX	= this as IMouseX;
				// Registers this object for mouse events so IMouseX can drag the limits.
				this.m_chartX.m_nFlag		= 3;

				iData.GetSerLegList(false);
				iData.DualData		= true;
				iData.ReuseLabelList(true,true);

				ConvertData(iData);
			}
		}

		bool IGalleryTypeEx.CanActivate(int hPlot,int nElement)
		{
			// Activates only when nElement is -1.
			return nElement == -1;
		}

		bool IGalleryTypeEx.ConvertData(int hPlot,COD cod)
		{
			
			if (m_chart == null)
			{
				return false;
			}

			if (cod == COD.Values)
			{
				ConvertData(m_chart);
				return true;
			}
			return false;
		}

		bool IGalleryTypeEx.ScaleResize(int hPlot,IGraphicsEx ix,ref Rectangle rcOut,bool bGallery)
		{
			// A negative step is rounded up in size to a whole number of bin widths. With width
			// 2.5 and step -4 it becomes -5.
			double	min	= this.m_axisX.StepBase;
			if (min<0)
			{
				this.m_axisX.StepBase	= -Math.Ceiling(Math.Abs(min)/m_dWidth)*m_dWidth;
			}
			return false;
		}

		#endregion

		/// <summary>
		/// Converts data to be displayed.
		/// </summary>
		/// <param name="iChartdata">A <c>IChartData</c>.</param>
		private void ConvertData(IChartData iChartdata)
		{
			IData	iData	= iChartdata.RawData;
			if (!iData.Values.HasData)
			{
				return;
			}

			IData 			n	= iChartdata.Data;
			IAxisBase		axis;
			int				i,j,k, count, numSeries;
			double			acum,
							min,
							max;

			axis = iChartdata.GetAxis(0);

			m_valMin = (double.IsNaN((m_dataMin)) ? this.m_chartX.Calculators.Get(AnalysisMulti.OverallMin) : m_dataMin);
			m_valMax = (double.IsNaN((m_dataMax)) ? this.m_chartX.Calculators.Get(AnalysisMulti.OverallMax) : m_dataMax);
			// Bin width. From 0 to 100 with 20 intervals it is 5.
			m_dWidth = (m_valMax - m_valMin)/this.m_nIntervals;
			numSeries = this.m_chartX.Calculators.Count;
			n.OpenData(COD.Values | COD.Series, numSeries, this.m_nIntervals);

			if ((axis.Style & AxisStyle.ExplicitScale) != 0)
				axis.ResetScale();
			m_axisX.Min = m_valMin;
			m_axisX.Max = m_valMax;
			m_axisX.Visible = true;

			// Runs after the bounds and width are set, because the limit percentages depend on
			// them.
			UpdateLimits();

			// For every serie
			for (i=0; i<numSeries; i++)
			{
				Calculator	calc	= this.m_chartX.Calculators[i];
				count		= calc.SampleCount;
				double[] aa = calc.SortedValues;

				// Search for the first value greater than or equal to m_valMin
				for (j=0; j<count; j++)
				{
					// Values below the lower bound are skipped.
					if (aa[j] >= m_valMin)
						break;
				}

				min = m_valMin;
				max = m_valMin + m_dWidth;
				// For every value
				for (acum=0, k=0; j<count; )
				{
					double val = aa[j];
					// m_valMax is the limit to show
					if (val < min)
					{
						// sorted values
						continue;
					}
					else if (val > m_valMax)
					{
						break;
					}
					// count the value and go to the next one
					else if (val >= min && (val <= max || k == m_nIntervals - 1))
					{
						acum += 1;
						j++;
						continue;
					}
					// the value is past this interval, so save the count and move to the next interval
					else
					{
						// In a cumulative chart (the ogive) acum is not reset, so each bin holds the
						// running total instead of its own count.
						n.Values[i, k] = acum;
						if (!m_bDesigning) acum = 0;
						min = max;
						max = min + m_dWidth;
						k++;
					}
				}
				// save last value
				n.Values[i, k++] = acum;
				if (!m_bDesigning) acum = 0;


				// fill empty values
				for (; k<m_nIntervals; k++)
				{
					n.Values[i, k] = acum;
				}
			}
			n.CloseData(COD.Values);

			if ((axis.Style & AxisStyle.ExplicitScale) != 0)
			{
				axis.Max	= axis.Max + 1;
			}
		}

		internal void RedrawChart()
		{
			if ((m_chartX != null) && (m_chartX.m_extContainer != null))
				m_chartX.m_extContainer.Repaint();
		}

		/// <summary>
		/// </summary>
		protected virtual void UpdateLimits()
		{
		}

		#region Properties

		/// <summary>
		/// Gets or sets the number of intervals to divide the data into
		/// when plotting the graph.
		/// </summary>
		[
		DefaultValue(20),
		NotifyParentProperty(true)
		]
		public int Intervals
		{
			get 
			{
				return m_nIntervals ;
			}

			set 
			{
				this.m_nIntervals = value;
				if (m_chart != null)
				{
					ConvertData(m_chart);
					RedrawChart();
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum data value. It only affects bounds, not values.
		/// Values below <c>DataMin</c> will be ignored.
		/// </summary>
		[
		DefaultValue(double.NaN),
		NotifyParentProperty(true)
		]
		public double DataMin
		{
			get 
			{
				return this.m_dataMin;
			}

			set 
			{
				m_dataMin = value;
				if (m_chart != null)
				{
					ConvertData(m_chart);
					RedrawChart();
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum data value. It only affects bounds, not values.
		/// Values above <c>DataMax</c> will be ignored.
		/// </summary>
		[
		DefaultValue(double.NaN),
		NotifyParentProperty(true)
		]
		public double DataMax
		{
			get 
			{
				return this.m_dataMax;
			}

			set 
			{
				m_dataMax = value;
				if (m_chart != null)
				{
					ConvertData(m_chart);
					RedrawChart();
				}
			}
		}

		#endregion
	}


	/// <summary>
	/// 
	/// </summary>
	public abstract class IntervalChartWithNormal : IntervalChart, IMouseX, IGalleryType, IPersistable
	{
		#region CFX Variables

		internal bool		m_showNormal;
		private Color		m_clrLimits;
		private bool		m_showLimits;
		private double		m_percentLeft;
		private double		m_percentRight;
		private int			m_nLimitLeft;
		private int			m_nLimitRight;
		private TrackType	m_trk;
		private RECT		m_rect;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructs a new instance of <c>IntervalChartWithNormal</c>.
		/// </summary>
		public IntervalChartWithNormal () 
		{
			// The limits start at both ends, 0 and 20 bins, so at first nothing lies outside them.
			m_nLimitRight = m_nIntervals;
			m_showLimits = true;
			m_showNormal = true;
		}
		#endregion

		#region Persistence

		void IPersistable.Serialize(bool bSerializing,IPersistBase ipaSource)
		{
			base.Serialize(bSerializing,ipaSource);

			ipaSource.Serialize("ShowNormal",	ref this.m_showNormal, true);
			ipaSource.Serialize("ShowLimits",	ref this.m_showLimits, true);
			ipaSource.Serialize("LimitsColor",	ref this.m_clrLimits, Color.Empty);
			ipaSource.Serialize("LimitLeft",	ref this.m_nLimitLeft, 0);
			ipaSource.Serialize("LimitRight",	ref this.m_nLimitRight, 20);
		}

		#endregion

		/// <summary>
		/// </summary>
		protected override void UpdateLimits()
		{
			// The percentages use only the first calculator: the normal area left of the left
			// limit and right of the right limit.
			if (this.m_chartX.Calculators.Count > 0)
			{
			this.m_percentLeft = Distributions.CumulativeNormal(
				this.m_chartX.Calculators[0].CalculateZScore(this.m_valMin + this.m_nLimitLeft * this.m_dWidth));
			this.m_percentRight = 1 - Distributions.CumulativeNormal(
				this.m_chartX.Calculators[0].CalculateZScore(this.m_valMin + this.m_nLimitRight * this.m_dWidth));
		}
		}

		#region IGalleryType Implementation

		/// <summary>
		/// </summary>
		/// <param name="hPlot"></param>
		/// <param name="paintMark"></param>
		/// <param name="nSeriesSkip"></param>
		/// <param name="nValuesSkip"></param>
		void IGalleryType.Paint(int hPlot, PaintMarkBase paintMark, out int nSeriesSkip, out int nValuesSkip)
		{
			int left	= paintMark.m_xyIndex;
			int width	= (paintMark.m_xyDist-paintMark.m_xyWidth)/2;

			// The curve is drawn once per series, at its first point, before the bars so they
			// paint over it.
			if (!paintMark.m_bDetecting && this.m_showNormal && paintMark.m_nCurVal == paintMark.m_nFirstVal)
			{
				this.PaintNormalCurve(paintMark, this.m_chartX.Calculators[paintMark.m_nCurSer]);
			}

			this.m_implBarChart.Paint(2,paintMark,out nSeriesSkip,out nValuesSkip);

			if (!paintMark.m_bDetecting && this.m_showLimits && !paintMark.m_b3DViewVal && 
				paintMark.m_nCurVal == paintMark.m_nLastVal && paintMark.m_scaleInfo.m_nVisibleSeries == 1)
			{
				this.PaintLimits(paintMark);
			}
			nSeriesSkip		= 0;
			nValuesSkip		= 1;
		}

		#endregion

		/// <summary>
		/// Draws the normal curve on the graph.
		/// </summary>
		/// <param name="paintMark">A <c>PaintMarkBase</c>.</param>
		/// <param name="calc"></param>
		private void PaintNormalCurve(PaintMarkBase paintMark, Calculator calc)
		{
			// Builds m_nIntervals + 1 points, one on each bin edge.
			double step = (this.m_valMax-this.m_valMin) / this.m_nIntervals;
			double ptx, pty;
			double maxY = paintMark.m_axis.Max;
			Point[] aPts = new Point[this.m_nIntervals+1];

			int i = 0;
			// calculate points
			for (ptx=this.m_valMin; i<=this.m_nIntervals; i++)
			{
				pty = calc.NormalDistribution(ptx);
				Point3D p;
				p.x = this.m_axisX.ValueToPixel(ptx);
				// The density is multiplied by the axis maximum.
				p.y = paintMark.m_axis.ValueToPixel(pty*maxY);
				p.z = paintMark.m_p3DMarker.z + paintMark.m_zDist;
				aPts[i] = paintMark.m_px3D.Proyect(ref p);

				ptx += step;
			}

			Color inner = Color.FromArgb(paintMark.m_attributesThis.m_clrFore.A/5, paintMark.m_attributesThis.m_clrFore),
				outer = Color.FromArgb(paintMark.m_attributesThis.m_clrFore.A*3/4, paintMark.m_attributesThis.m_clrFore);

			if (this.m_showLimits)
			{
				// The tails use a much lighter fill than the middle.
				Color limits = Color.FromArgb(paintMark.m_attributesThis.m_clrFore.A/30, paintMark.m_attributesThis.m_clrFore);

				// Left
				this.DrawCurveLimit(paintMark, aPts, 0, this.m_nLimitLeft, limits, outer, this.m_percentLeft);
				// Middle
				this.DrawCurveLimit(paintMark, aPts, this.m_nLimitLeft, this.m_nLimitRight, inner, outer, 1-(this.m_percentLeft+this.m_percentRight));
				// Right
				this.DrawCurveLimit(paintMark, aPts, this.m_nLimitRight, this.m_nIntervals, limits, outer, this.m_percentRight);
			} 
			else 
			{
				this.DrawCurveLimit(paintMark, aPts, 0, this.m_nIntervals, inner, outer, 1);
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="paintMark"></param>
		/// <param name="aPts"></param>
		/// <param name="nStart"></param>
		/// <param name="nEnd"></param>
		/// <param name="clrInner"></param>
		/// <param name="clrOuter"></param>
		/// <param name="sPercent"></param>
		private void DrawCurveLimit(PaintMarkBase paintMark,Point[] aPts,int nStart,int nEnd,Color clrInner,Color clrOuter,double sPercent)
		{
			// The limits are clamped to the point array so the curve indices stay in range.
			if (nStart > this.m_nIntervals)
			{
				nStart = this.m_nIntervals;
			}
			if (nEnd > this.m_nIntervals)
			{
				nEnd = this.m_nIntervals;
			}
			if (nStart == nEnd) 
			{
				return;
			}

			Point3D p;
			// The x pixel is taken from nStart * m_dWidth without adding m_valMin; only the Y of
			// these two points is used below.
			p.x	= this.m_axisX.ValueToPixel(nStart*this.m_dWidth);
			p.y = paintMark.m_xyZero;
			p.z = paintMark.m_p3DMarker.z + paintMark.m_zDist;
			Point	pZero	= paintMark.m_px3D.Proyect(ref p);
			p.x	= this.m_axisX.ValueToPixel(nEnd*this.m_dWidth);
			Point	pMax	= paintMark.m_px3D.Proyect(ref p);

			paintMark.m_gx.Clip = paintMark.m_regionClip;
			System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
			// Closes the area under the curve segment down to the zero line.
			gp.AddCurve(aPts, nStart, Math.Abs(nEnd-nStart), 0.5f);
			gp.AddLine(aPts[nEnd].X,pMax.Y,aPts[nStart].X,pZero.Y);
			gp.CloseFigure();
			Brush br = new SolidBrush(clrInner);
			Pen pen = new Pen(clrOuter, 2);
			paintMark.m_gx.FillPath(br, gp);
			paintMark.m_gx.DrawPath(pen, gp);
			paintMark.m_gx.Clip = null;
			br.Dispose();
			pen.Dispose();
			gp.Dispose();
		}
		
		/// <summary>
		/// </summary>
		/// <param name="paintMark"></param>
		/// <param name="startInterval"></param>
		/// <param name="endInterval"></param>
		/// <param name="percentage"></param>
		private void PaintAreaLabel(PaintMarkBase paintMark, int startInterval, int endInterval, double percentage)
		{
			// The label is centered between the two pixel edges.
			int midX = (startInterval+endInterval)/2;
			int top = paintMark.m_scaleInfo.m_xyMax;
			
			// Calculate percentage text
			string percentage_str = paintMark.m_axis.GetValueFormat(false).FormatNumber(percentage*100) + "%";
			Size sizePerc = paintMark.m_gx.MeasureString(percentage_str, paintMark.m_fontLabels).ToSize();

			// Fill a rectangle at text position, but a little bit bigger
			Rectangle rectText = new Rectangle(midX-sizePerc.Width/2-2, 
				top+sizePerc.Height-2, 
				sizePerc.Width+4,
				sizePerc.Height+4);
			Brush br = new SolidBrush(paintMark.m_scaleInfo.GetElementColor(ElementColor.Inner,this.m_clrLimits)); 
			paintMark.m_gx.FillRectangle(br, rectText);
			br.Dispose();
			// Draw a border around rectangle
			Pen pen = new Pen(paintMark.m_attributesThis.m_clrLabel);
			paintMark.m_gx.DrawRectangle(pen, rectText.X, rectText.Y, rectText.Width, rectText.Height);
			pen.Dispose();
			// Draw the text
			paintMark.m_udtLabels.DrawString(paintMark.m_gx, paintMark.m_fontLabels,
				percentage_str,
				new Point(midX, top+sizePerc.Height+sizePerc.Height+2));
		}

		#region Drawing Extension

		/// <summary>
		/// Draws the lines around the mean and also marks the percentage areas
		/// for standard deviation.
		/// </summary>
		/// <param name="paintMark">A <c>PaintMarkBase</c>.</param>
		private void PaintLimits(PaintMarkBase paintMark)
		{
			int pixelLeft = this.m_axisX.ValueToPixel(this.m_valMin + this.m_nLimitLeft * this.m_dWidth);
			int pixelRight = this.m_axisX.ValueToPixel(this.m_valMin + this.m_nLimitRight * this.m_dWidth);

			m_rect = paintMark.m_scaleInfo.m_rcChart;
			Brush br = new SolidBrush(paintMark.m_scaleInfo.GetElementColor(ElementColor.Outer,this.m_clrLimits));
			// The right bar is drawn 2 pixels left of its position so it stays inside the area it
			// limits.
			paintMark.m_gx.FillRectangle(br, pixelLeft, m_rect.top, 2, m_rect.Height);
			paintMark.m_gx.FillRectangle(br, pixelRight-2, m_rect.top, 2, m_rect.Height);
			br.Dispose();

			if (this.m_nLimitLeft > 0)
			{
				PaintAreaLabel(paintMark, m_rect.left, pixelLeft, this.m_percentLeft);
			}
			// The middle label shows only when both tails are labelled and the limits differ.
			if (this.m_nLimitLeft != this.m_nLimitRight && this.m_nLimitLeft > 0 && this.m_nLimitRight < this.m_nIntervals)
			{
				PaintAreaLabel(paintMark, pixelLeft, pixelRight, 1 - (this.m_percentLeft + this.m_percentRight));
			}
			if (this.m_nLimitRight < this.m_nIntervals)
			{
				PaintAreaLabel(paintMark, pixelRight, m_rect.right, this.m_percentRight);
			}
		}

		/// <summary>
		/// Calculates the track type for a given mouse position
		/// </summary>
		/// <param name="e">A <c>MouseEventArgs</c>.</param>
		private TrackType GetTrack(MouseEventArgs e)
		{
			int nLeft = this.m_axisX.ValueToPixel(this.m_valMin + this.m_nLimitLeft * this.m_dWidth);
			int nRight = this.m_axisX.ValueToPixel(this.m_valMin + this.m_nLimitRight * this.m_dWidth);

			// Each grab zone is 4 pixels wide, centered on the limit. m_rect is saved at paint
			// time, so hits use the last painted area.
			Rectangle recLeft = new Rectangle(nLeft-2, this.m_rect.top, 4, this.m_rect.Height);
			if (recLeft.Contains(e.X, e.Y))
			{
				return TrackType.Left;
			}
			else
			{
				Rectangle recRight = new Rectangle(nRight-2, this.m_rect.top, 4, this.m_rect.Height);
				if (recRight.Contains(e.X, e.Y))
				{
					return TrackType.Right;
				}
			}
			return TrackType.Not;
		}

		#endregion

		#region Mouse Tracking

		/// <summary>
		/// Called when the mouse has been pressed down.
		/// </summary>
		/// <param name="e">A <c>MouseEventArgs</c>.</param>
		bool IMouseX.MouseDown(MouseEventArgs e)
		{
			// No dragging in design mode or when the limits are hidden.
			if (!this.m_showLimits || this.m_bDesigning)
			{
				return false;
			}
			
			this.m_trk	= GetTrack(e);

			return m_trk != TrackType.Not;
		}

		/// <summary>
		/// Called when the mouse has been released.
		/// </summary>
		/// <param name="e">A <c>MouseEventArgs</c>.</param>
		bool IMouseX.MouseUp(MouseEventArgs e)
		{
			this.m_trk	= TrackType.Not;
			return false;
		}

		/// <summary>
		/// Called when the mouse has been moved.
		/// </summary>
		/// <param name="e">A <c>MouseEventArgs</c>.</param>
		bool IMouseX.MouseMove(MouseEventArgs e)
		{
			if (m_trk == TrackType.Not)
			{
				TrackType track = GetTrack(e);
				((Control)this.m_chartX.m_chart.Window).Cursor = (track==TrackType.Not) ? Cursors.Arrow : Cursors.VSplit;
				return false;
			}
			else
			{
				// Snaps the mouse x to the nearest bin edge: value 12.6, min 0, width 5 gives 3.
				int newLimit = (int) Math.Round((this.m_axisX.PixelToValue(e.X)-this.m_valMin)/ this.m_dWidth);
				int maxH	 = (int) Math.Round((this.m_axisX.Max-this.m_valMin)/ this.m_dWidth);

				// TrackType.Left
				if (m_trk == TrackType.Left)
				{
					// The left limit stays between 0 and the right limit; moves outside that range
					// are ignored.
					if (newLimit <= this.m_nLimitRight && newLimit >= 0) 
					{
						if (newLimit == this.m_nLimitLeft || ((Control.ModifierKeys & Keys.Control) != 0 && maxH - newLimit < newLimit))
						{
							return false;
						}
						else 
						{
							this.m_nLimitLeft = newLimit;
							this.m_percentLeft = Distributions.CumulativeNormal(
								this.m_chartX.Calculators[0].CalculateZScore(this.m_valMin + newLimit*this.m_dWidth));
							// With Ctrl held the other limit mirrors this one about maxH, giving
							// limits that move together symmetrically.
							if ((Control.ModifierKeys & Keys.Control) != 0) 
							{
								this.m_nLimitRight		= maxH - newLimit;
								this.m_percentRight	= 1 - Distributions.CumulativeNormal(
									this.m_chartX.Calculators[0].CalculateZScore(this.m_valMin + this.m_nLimitRight * this.m_dWidth));
							}
						}
					}
				}
				// TrackType.Right
				else
				{
					if (newLimit >= this.m_nLimitLeft && newLimit <= this.m_nIntervals)
					{
						if (newLimit == this.m_nLimitRight || ((Control.ModifierKeys & Keys.Control) != 0 && maxH - newLimit > newLimit))
						{
							return false;
						}
						else 
						{
							this.m_nLimitRight = newLimit;
							this.m_percentRight = 1 - Distributions.CumulativeNormal(
								this.m_chartX.Calculators[0].CalculateZScore(this.m_valMin + newLimit * this.m_dWidth));
							if ((Control.ModifierKeys  & Keys.Control) != 0) 
							{
								this.m_nLimitLeft		= maxH - newLimit;
								this.m_percentLeft	= Distributions.CumulativeNormal(
									this.m_chartX.Calculators[0].CalculateZScore(this.m_valMin + this.m_nLimitLeft * this.m_dWidth));
							}
						}
					} 
				}
				// Returning true tells the caller the mouse event was handled.
				RedrawChart();
				return true;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value indicating whether or not to show
		/// the normal curve.
		/// </summary>
		[
		DefaultValue(true),
		NotifyParentProperty(true)
		]
		public bool ShowNormal
		{
			get 
			{
				return m_showNormal;
			}
			set 
			{
				this.m_showNormal = value;
				RedrawChart();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not to show
		/// the normal limits.
		/// </summary>
		[
		DefaultValue(true),
		NotifyParentProperty(true)
		]
		public bool ShowLimits
		{
			get 
			{
				return m_showLimits;
			}
			set 
			{
				this.m_showLimits = value;
				RedrawChart();
			}
		}

		/// <summary>
		/// Gets or sets the color to display the normal limits.
		/// </summary>
		[
		NotifyParentProperty(true)
		]
		public Color LimitsColor
		{
			get 
			{
				return m_clrLimits;
			}
			set 
			{
				m_clrLimits = value;
				RedrawChart();
			}
		}

		/// <summary>
		/// Gets or sets the left limit interval.
		/// </summary>
		[
		DefaultValue(0),
		NotifyParentProperty(true)
		]
		public int LimitLeft
		{
			get 
			{
				return this.m_nLimitLeft;
			}
			set 
			{
				this.m_nLimitLeft = value;
				this.m_percentLeft = Distributions.CumulativeNormal(
					this.m_chartX.Calculators[0].CalculateZScore(this.m_valMin + this.m_nLimitLeft * this.m_dWidth));
				RedrawChart();
			}
		}

		/// <summary>
		/// Gets or sets the right limit interval.
		/// </summary>
		[
		DefaultValue(20),
		NotifyParentProperty(true)
		]
		public int LimitRight
		{
			get 
			{
				return this.m_nLimitRight;
			}
			set 
			{
				// The right limit is capped at the interval count. The left limit has no such
				// check.
				this.m_nLimitRight = Math.Min(value, this.m_nIntervals);
				this.m_percentRight = 1 - Distributions.CumulativeNormal(
					this.m_chartX.Calculators[0].CalculateZScore(this.m_valMin + this.m_nLimitRight * this.m_dWidth));
				RedrawChart();
			}
		}

		/// <summary>
		/// Gets the left side percentage of these limits.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)
		]
		public double PercentageLeft
		{
			get 
			{
				return this.m_percentLeft;
			}
		}

		/// <summary>
		/// Gets the right side percentage of these limits.
		/// </summary>
		[
		Browsable (false),
		DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)
		]
		public double PercentageRight
		{
			get 
			{
				return this.m_percentRight;
			}
		}

		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public bool ShouldSerializeLimitsColor ()
		{
			return !m_clrLimits.IsEmpty;
		}

		# endregion

		#region Enumerations

		/// <summary>
		/// Enumerates the types of tracking.
		/// </summary>
		enum TrackType
		{
			/// <summary>
			/// </summary>
			Not,
			/// <summary>
			/// </summary>
			Left,
			/// <summary>
			/// </summary>
			Right
		}

		#endregion

	}
}
