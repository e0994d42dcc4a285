/*
 * Converts each statistics calculator's sorted sample into box-plot rows of the chart data, then
 * paints those rows as a box plot. ConvertData writes five rows per calculator: lower whisker,
 * lower quartile, median, upper quartile and upper whisker. When outliers are shown it also writes
 * a mean row and keeps a list of outliers per calculator. The chart then calls Paint for each row
 * and point, and each call draws the piece between the current row's pixel and the previous row's
 * pixel, so that pixel and the clip state are kept in fields between calls. Activate stores the
 * chart data so that value changes and the ShowOutliers setter can rerun the conversion.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// 
	/// </summary>
	[TypeConverterAttribute (typeof (ExpandableObjectConverter))]
	public sealed partial class BoxPlot : IGalleryTypeEx, IGalleryType, IPersistable
	{
		#region CFX Variables

		private Statistics	m_chartX;
		/// <summary>
		/// Pixel position of the row painted just before this one, for the same point; each row
		/// draws from it to its own value.
		/// </summary>
		private int			m_nLast;
		private IChartData	m_chart;
		/// <summary>
		/// One array per calculator of the samples outside the whiskers, low ones ascending then
		/// high ones descending; null when outliers are off, and an entry is null when its
		/// calculator has none.
		/// </summary>
		private double[][]	m_aOutliers;
		private bool		m_bOutliers;
		private bool		m_bNotched;
		private bool		m_bMono;
		/// <summary>
		/// Clip state left by the previous Paint call, read by row 1 to decide whether its end cap
		/// is drawn.
		/// </summary>
		private Outside		m_clipped;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructs a new instance of <c>BoxPlot</c>.
		/// </summary>
		public BoxPlot ()
		{
			CFX_RESET ();
		}

		/// <summary>
		/// Initializes the class members.
		/// 
		/// Called by the constructor and when the gallery is selected.
		/// </summary>
		private void CFX_RESET ()
		{
			// Only the notch flag is restored, so the outlier and monochrome settings survive the
			// gallery being selected again.
			m_bNotched = true;
		}

		internal void Attach (Statistics statistics)
		{
			m_chartX = statistics;
		}

		#endregion

		#region Persistence

		void IPersistable.Serialize(bool bSerializing, IPersistBase ipaSource)
		{
			ipaSource.Serialize("Notched", ref m_bNotched, true);
			ipaSource.Serialize("ShowOutliers", ref m_bOutliers, false);
			ipaSource.Serialize("Monochrome", ref m_bMono, false);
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
			switch (galAttr)
			{
				case GalleryAttribute.OnSelect:
					CFX_RESET();
					break;

				case GalleryAttribute.Uses3DSides:
					return 1;

				case GalleryAttribute.Image:
					return new Bitmap(GetType(),"res.BoxPlot.bmp");

				case GalleryAttribute.TypeMask:
					return m_chartX.GetMessage("boxplotmask");

				case GalleryAttribute.DataLabelFormat:
					return 5; /// VALUE

				case GalleryAttribute.Name:
					return new string[] {m_chartX.GetMessage("boxplot")};

				case GalleryAttribute.OffSeries:
					// Colour offset per row: monochrome and row 0 use 0, other rows use their
					// index less one, so row 3 takes offset 2.
					return (m_bMono || paintMark.m_nCurSer == 0) ? 0 : paintMark.m_nCurSer - 1;
			}
			return null;
		}

		GalleryProp IGalleryType.GetProperties(int hPlot)
		{
			return GalleryProp.IFloatingValues |
				GalleryProp.IValuesToBeGrouped |
				GalleryProp.IImplicit3DDepth |
				GalleryProp.ICenteredPref;
		}

		void IGalleryType.Paint(int hPlot, PaintMarkBase paintMark, out int nSeriesSkip, out int nValuesSkip)
		{
			int x;

			// Hidden points keep the unshifted x and leave m_nLast unchanged.
			if (paintMark.m_nHidden != 0)
			{
				x = paintMark.m_xyIndex;
			}
			else
			{
				int serie = paintMark.m_nCurSer,
					width = paintMark.m_xyWidth,
					topBox, bottomBox;
				// Centres x within the slot for this point.
				x = paintMark.m_xyIndex + (paintMark.m_xyDist/2);

				if (paintMark.m_zIncre<0)
				{
					// When z runs backwards the series are painted in reverse order, so the index
					// is mirrored and shifted by one (series 1 of 5 becomes 4): each series draws the
					// piece that ends at the series painted before it, and the box edges swap roles.
					serie = (m_bOutliers ? 6 : 5)-serie;
					bottomBox = paintMark.m_xyValue;
					topBox = this.m_nLast;
				}
				else
				{
					topBox = paintMark.m_xyValue;
					bottomBox = this.m_nLast;
				}

				if (paintMark.m_bPaint)
				{
					int	lineWidth = paintMark.XScrToPrn(2);
					int	leftLine = x-paintMark.m_scaleInfo.m_iXsig*width/2;


					switch (serie)
					{
						case 1: // MAXIMUM LINE
							// When both rows fall on the same pixel, nothing is drawn, not even
							// the cap.
							if (topBox==bottomBox)
							{
								break;
							}
							paintMark.m_gx.FillRectangle(paintMark.m_brushFill,
								x-lineWidth/2,topBox,lineWidth,bottomBox-topBox);
							// The cap sits at bottomBox, the previous row's end, and is drawn only
							// when that row's point was not clipped.
							if (m_clipped != Outside.Not)
							{
								break;
							}
							paintMark.m_gx.FillRectangle(paintMark.m_brushFill,
								x-width/4,bottomBox-lineWidth,width/2,lineWidth);
							break;

						case 2: // LOWER QUART
						case 3: // UPPER QUART
							int notch = 0;

							if (m_bNotched)
							{
								// The notch half-height is 1.57·IQR/√N in data units, scaled to
								// pixels by m_dFactor and rounded; IQR 4 and N 16 give 1.57, and a
								// factor of 10 gives 16 for the lower box and -16 for the upper
								// one.
								Calculator calc = m_chartX.Calculators[paintMark.m_nCurVal];
								double dist = 1.57 * calc.Get(Analysis.IQR) / Math.Sqrt(calc.Get(Analysis.N));
								if (serie == 2)
									notch = (int)(  dist * paintMark.m_dFactor + 0.5);
								else
									notch = (int)(- (dist * paintMark.m_dFactor + 0.5));
							}
							this.DrawBox(paintMark, leftLine, topBox, width, bottomBox, notch);
							break;

						case 4: // MINIMUM LINE
							if (topBox==bottomBox)
							{
								break;
							}
							paintMark.m_gx.FillRectangle(paintMark.m_brushFill,
								x-lineWidth/2,topBox,lineWidth,bottomBox-topBox);
							// Unlike row 1, this cap is placed on this row's own value and checks
							// this call's clip state.
							if (paintMark.m_nClipped != Outside.Not)
							{
								break;
							}
							paintMark.m_gx.FillRectangle(paintMark.m_brushFill,
								x-width/4,topBox,width/2,lineWidth);
							break;

						case 5: // MEAN & OUTLIERS POINTS
							// With outliers off the array is null and this row draws nothing.
							if (m_aOutliers==null || m_aOutliers[paintMark.m_nCurVal]==null)
							{
								break;
							}
							double[] values = m_aOutliers[paintMark.m_nCurVal];
							int count = values.Length;
							for (int i=0; i<count; i++)
							{
								// Each outlier is mapped through the axis to a pixel and drawn at
								// the box's centre x.
								int Y = paintMark.m_axis.ValueToPixel(values[i]);

								paintMark.DrawMarker(x, Y, 0);
							}
							break;
					}


				}
				// Recorded even when m_bPaint is false, so the next row still has its starting
				// pixel.
				this.m_nLast = paintMark.m_xyValue;
			}

			// Saved for the next row's call; see case 1.
			m_clipped = paintMark.m_nClipped;
			// Writes the centred x back, so GetPointPos works from the box centre.
			paintMark.m_xyIndex = x;
			paintMark.GetPointPos();
			nSeriesSkip = 1;
			nValuesSkip = 0;
		}

		#endregion

		#region IGalleryTypeEx Implementation

		void IGalleryTypeEx.Activate(int hPlot,bool bEnable,int nPoints,IChartData iData)
		{
			if (!bEnable)
			{
				// Clearing the stored data stops later ConvertData requests and ShowOutliers
				// changes from rebuilding rows.
				m_chart = null;
				iData.DualData = false;
				m_chartX.Gallery.c_current	= Galleries.Gallery.None;
			}
			else
			{
				m_chartX.Gallery.c_current	= Galleries.Gallery.BoxPlot;
				m_chart	= iData;
				iData.GetSerLegList(false);
				iData.DualData	= true;
				iData.ReuseLabelList(false,true);

				ConvertData(iData);
			}
		}

		bool IGalleryTypeEx.CanActivate(int hPlot,int nElement)
		{
			return true;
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
			return false;
		}
		#endregion

		private void ConvertData(IChartData iChartdata)
		{
			IData	iData	= iChartdata.RawData;

			if (!iData.Values.HasData)
			{
				return;
			}

			IData	n	= iChartdata.Data;
			double	dMean,
					dMedian,
					dMin,
					dMax,
					qt1,
					qt3,
					iqr,
					wiskers1,
					wiskers2;

			int i,j,k, numSeries, valuesPerSer;
			// Rows per calculator: five box rows, plus a sixth mean row when outliers are shown;
			// each calculator becomes one point.
			valuesPerSer = (m_bOutliers ? 6: 5);
			numSeries = this.m_chartX.Calculators.Count;
			n.OpenData(COD.Values | COD.Series, valuesPerSer, numSeries);

			// Prepare m_aOutliers
			if (m_bOutliers)
			{
				m_aOutliers = new double[numSeries][];
			}
			else
			{
				m_aOutliers = null;
			}

			// Determine values for every serie
			for (i=0; i<numSeries; i++)
			{
				Calculator	calc = this.m_chartX.Calculators[i];

				k = calc.SampleCount;
				double[] val = calc.SortedValues;

				dMin = val[0];
				// val is sorted, so its first and last entries are the sample minimum and maximum;
				// these become the whiskers unless outliers are shown.
				dMax = val[k-1];

				dMean		= calc.Get(Analysis.Mean);
				dMedian	= calc.Get(Analysis.Median);
				qt1	= calc.Get(Analysis.LowerQuartile);
				qt3	= calc.Get(Analysis.UpperQuartile);
				iqr	= calc.Get(Analysis.IQR);

				wiskers1 = dMax;
				wiskers2 = dMin;
				
				// outliers
				if (m_bOutliers) 
				{
					int k2 = 0;
					// The fences sit 1.5·IQR beyond the quartiles; each whisker is then pulled in
					// to the most extreme sample inside its fence while k2 counts the samples
					// outside. For samples 1,2,3,4,5,100 with quartiles 2 and 5, the fences are
					// -2.5 and 9.5, the whiskers become 1 and 5, and k2 is 1.
					wiskers1 = qt3 + iqr * 1.5;
					wiskers2 = qt1 - iqr * 1.5;
					
					for (j=0; j<k; j++)
					{
						if (val[j] >= wiskers2)
						{
							wiskers2 = val[j];
							break;
						}
						k2++;
					}
					for (j=k-1; j>=0; j--)
					{
						if (val[j] <= wiskers1)
						{
							wiskers1 = val[j];
							break;
						}
						k2++;
					}

					n.Values[5, i] = dMean;
					if (k2>0)
					{
						// A second pass copies the samples strictly outside the whiskers, so the
						// example above yields {100}.
						m_aOutliers[i] = new double[k2];
						k2 = 0;
						for (j=0; j<k; j++)
						{
							if (val[j] < wiskers2)
								m_aOutliers[i][k2++] = val[j];
						}
						for (j=k-1; j>=0; j--)
						{
							if (val[j] > wiskers1)
								m_aOutliers[i][k2++] = val[j];
						}
					}
					else
					{
						m_aOutliers[i] = null;
					}
				}
				// normal version

				n.Values[0, i] = wiskers2;	// serie0 (graph min line)
				n.Values[1, i] = qt1;		// serie1 (first box)
				n.Values[3, i] = qt3;		// serie3 (second box)
				n.Values[4, i] = wiskers1;	// serie4 (graph max line)
				n.Values[2, i] = dMedian;	// serie2 (bullet)
			}
			n.CloseData(COD.Values);
		}

		#region Properties

		/// <summary>
		/// Gets or sets a value indicating whether or not to use the
		/// notched look.
		/// </summary>
		[
		DefaultValue(true),
		NotifyParentProperty(true)
		]
		public bool Notched
		{
			get 
			{
				return m_bNotched;
			}
			set 
			{
				// Notched is read only while painting, so no data rebuild is needed.
				m_bNotched = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not to
		/// display outliers.
		/// </summary>
		[
		DefaultValue(false),
		NotifyParentProperty(true)
		]
		public bool ShowOutliers
		{
			get 
			{
				return m_bOutliers;
			}
			set 
			{
				m_bOutliers = value;
				// This changes the row count, so the data is rebuilt at once while the gallery is
				// active.
				if (m_chart != null)
				{
					ConvertData(m_chart);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not to
		/// display the boxplot in monochrome.
		/// </summary>
		[
		DefaultValue(false),
		NotifyParentProperty(true)
		]
		public bool Monochrome
		{
			get 
			{
				return m_bMono;
			}
			set 
			{
				// Read only by GetAttr's colour offset.
				m_bMono = value;
			}
		}

		#endregion
	}
}
