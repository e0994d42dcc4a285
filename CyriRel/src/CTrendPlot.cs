/*
 * Draws a line trend plot on a chart from paired X ("event") and Y ("value") arrays. The
 * constructor styles the chart and can add a legend of statistics built from analysis studies. It
 * then calls buildTrendPlot, which writes the first X and Y arrays into series 0, finds the finite
 * extremes, and sets padded axis limits and label formats from those ranges. Chart user commands
 * drive point labelling through a mouse handler, and they act only on the most recently
 * constructed plot. The draw_ methods add two-point line series and read axis limits through the
 * Graph given to set_Graph, so set_Graph must run before them.
 */
using System;
using System.Windows.Forms;     // MessageBox, Clipboard
using System.Drawing;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Statistical.WinForms;

using ScoutLib;

namespace CyriRel
{
	/// <summary>
	/// Keeps copies of the plotted data and the point labels, so that later handlers and
	/// line-drawing calls can reuse them after construction.
	/// </summary>
	public class CTrendPlot:CGraphics
	{
        VarValTable varValTable = VarValTable.CreateInstance();

        /// <summary>
        /// Static counter shared by every CTrendPlot and incremented once per constructor. Its
        /// current value is the number of the newest plot.
        /// </summary>
        public static int instance = 0;
        /// <summary>
        /// This plot's number, taken from the counter at construction. The command handlers act
        /// only while it equals the counter. For example, after three plots are built the counter
        /// is 3, so only the third plot, whose Instance is 3, reacts.
        /// </summary>
        private int Instance;
        /// <summary>
        /// Set by set_Graph. draw_Theil_Sen_Line and draw_Trend_Line read axis limits from
        /// graph.Chart1 and draw on it, so they throw if this is still null.
        /// </summary>
        private Graph graph = null;
        private bool flag = false;
        /// <summary>
        /// Set true by command 7 and false by command 3. MouseDown_Observation labels a point only
        /// while it is true.
        /// </summary>
        private bool obsflag = false;
        /// <summary>
        /// Copies of the outer arrays passed to buildTrendPlot. Their elements are the same
        /// double[] references as the caller's, and element 0 of the event copy is the X data that
        /// the draw_ methods use.
        /// </summary>
        private object[] objEventData = null;
        private object[] objValueData = null;
        /// <summary>
        /// One label per plotted point, indexed by point number. It holds either a copy of the
        /// caller's labels or generated labels "1" to "n".
        /// </summary>
        private string[] Observation = null;

        /// <summary>
        /// The base constructor gets the chart, titles and data first. After that the chart is
        /// styled, the shared counter is bumped and this plot takes its number, and finally the
        /// data is loaded.
        /// </summary>
        public CTrendPlot(Chart chart1, string title, string EventLabel, string ValueLabel, string[] Observations,
            BlockC.AnalysisStudy[] Legend, object[] objEventData, object[] objValueData, bool bw_flag)
            : base(chart1, title, EventLabel, ValueLabel, (string[])null, objValueData, objEventData, bw_flag)
		{
            setChart(chart1, Legend);
            // The counter is read back straight after the increment, so each new plot becomes the
            // one that the command handlers answer for.
            instance++;
            Instance = instance;

            this.buildTrendPlot( chart1, Observations, objEventData, objValueData);
		}

        /// <summary>
        /// Creates a Statistics object bound to the chart, empties its study list, and sets a line
        /// gallery with highlighting, editing, a tooltip mask and small markers. A legend box with
        /// a wheat background is added only when studies are given.
        /// </summary>
        private void setChart(Chart chart1, BlockC.AnalysisStudy[] Legend)
        {
            Statistics stats = new Statistics();
            stats.Studies.Clear();
            stats.Chart = chart1;
            chart1.Gallery = Gallery.Lines;
            chart1.SerLegBox = false;
            chart1.Highlight.Enabled = true;
            chart1.AllowEdit = true;
            chart1.TipMask = "[X = %x, Y = %v]";
            chart1.MarkerSize = 2;



            // With a null Legend no studies are loaded and the legend box keeps whatever setting
            // it had.
            if (Legend != null)
            {
                LoadAS(stats, Legend);
                stats.LegendBox = true;
                stats.LegendBoxObj.BackColor = Color.Wheat;
            }
        }

        /// <summary>
        /// Drops null entries from the study array, then turns each item of each remaining study
        /// into a chart study according to its type. Order is kept: [A, null, B] becomes [A, B],
        /// and A's items come before B's. Items of any type other than the four handled here add
        /// nothing.
        /// </summary>
        private void LoadAS(Statistics statistics1, BlockC.AnalysisStudy[] banalysisStudies)
        {
            int intCount = 0;

            // The first pass only counts the non-null entries, so that RealAS can be sized
            // exactly.
            for ( int i=0; i < banalysisStudies.Length; i++ )
            {
                if ( banalysisStudies[i] != null ) intCount++;
            }
            BlockC.AnalysisStudy[] RealAS = new BlockC.AnalysisStudy[intCount];

            // Don't use blanks in price objects
            intCount = 0;
            // The second pass fills RealAS in input order, reusing intCount as the write index.
            for ( int i=0; i < banalysisStudies.Length; i++ ) {
                if ( banalysisStudies[i] != null ) {
                    RealAS[intCount] = banalysisStudies[i];
                    intCount++;
                }
            }

            foreach (BlockC.AnalysisStudy cTP in RealAS)
            {
                foreach (BlockC.AnalysisStudy.ITEMS item in cTP.list)
                {

                    // An item has one type, so at most one of these four independent checks adds a
                    // study for it. A heading becomes a custom study that shows its text.
                    if (item.type == BlockC.AnalysisStudy.Type.HEADING)
                    {
                        StudyCustom custHeading = new StudyCustom(1, item.text);
                        statistics1.Studies.Add(custHeading);
                    }
                    // A name and value pair shows dataValue with four decimals.
                    if (item.type == BlockC.AnalysisStudy.Type.NAME_VALUE)
                    {
                        Study s1 = new Study(StudyType.TEXT_VALUE, 1);
                        s1.Text = item.text;
                        s1.Value = item.dataValue;
                        s1.Decimals = 4;
                        statistics1.Studies.Add(s1);
                    }
                    // A message shows its text only; no value is set.
                    if (item.type == BlockC.AnalysisStudy.Type.MESSAGE)
                    {
                        Study s1 = new Study(StudyType.TEXT_VALUE, 1);
                        s1.Text = item.text;
                        statistics1.Studies.Add(s1);
                    }
                    // An integer value is widened to double and shown with no decimals, so 42
                    // appears as 42.
                    if (item.type == BlockC.AnalysisStudy.Type.NAME_INT)
                    {
                        Study s1 = new Study(StudyType.TEXT_VALUE, 1);
                        s1.Text = item.text;
                        s1.Value = (double)item.intValue;
                        s1.Decimals = 0;
                        statistics1.Studies.Add(s1);
                    }
                }
            }
        }



        /// <summary>
        /// Plots element 0 of each outer array, X from the events and Y from the values. Any other
        /// elements are copied into the fields but not plotted. Both outer arrays must be non-empty
        /// and hold a double[] at index 0; otherwise the index or the cast throws before anything
        /// is written.
        /// </summary>
        public void buildTrendPlot(Chart chart1, string[] Observations, object[] objEventsData, object[] objValuesData)
 		{
            bool bError = false;
            // The extremes start at the opposite ends of the double range, so the first valid
            // value replaces them. If no value is valid, they keep these starts, the range
            // subtraction below overflows to negative infinity, Fudge_Range returns 5, and the
            // axis max ends near Double.MinValue while the min ends near Double.MaxValue.
            double TrueMaxX = Double.MinValue;
            double TrueMaxY = Double.MinValue;
            double TrueMinX = Double.MaxValue;
            double TrueMinY = Double.MaxValue;

            double[] dataEvents = (double[])objEventsData[0];

            double[] dataValues = (double[])objValuesData[0];

            // intELength and intVLength count the outer arrays. intEvents and intValues count the
            // points in the plotted first arrays.
            int intELength = objEventsData.Length;
            int intVLength = objValuesData.Length;

            int intEvents = dataEvents.Length;
            int intValues = dataValues.Length;

            int intObsCount = 0;
            int iSequence = 0;

            this.objEventData = new object[intELength];
            for (int i = 0; i < intELength; i++) this.objEventData[i] = objEventsData[i];

            this.objValueData = new object[intVLength];
            for (int i = 0; i < intVLength; i++) this.objValueData[i] = objValuesData[i];

            // A length mismatch skips every write for indices below intEvents, but the six
            // trailing slots are still filled and the axes are still set from the untouched
            // extremes.
            if (intEvents != intValues)
            {
                bError = true;
            }

            // Labels given by the caller are copied, and their count must match the number of
            // points or nothing is plotted.
            if (Observations != null)
            {
                intObsCount = Observations.Length;
                Observation = new string[intObsCount];
                for (int i = 0; i < intObsCount; i++)
                {
                    Observation[i] = Observations[i];
                }

                if (intEvents != intObsCount)
                {
                    bError = true;
                }
            }
            else
            {
                // Without caller labels, points get 1-based numbers, so three points are labelled
                // "1", "2" and "3".
                Observation = new string[intEvents];
                for (int i = 0; i < intEvents; i++)
                {
                    Observation[i] = (i + 1).ToString();
                }
            }

            // Values and X values are opened together before any point is written and closed below
            // in reverse order. Series 0 is the data; series 1 and 2 only receive the same 1e+108
            // filler.
            chart1.OpenData(COD.Values, iSequence, -1);
            chart1.OpenData(COD.XValues, iSequence, -1);

            if (!bError)
            {
                for (int i = 0; i < intEvents; i++)
                {
                    // A NaN Y, or a Y of 1e+31 or more, is written as 1e+108 instead. For example,
                    // 2e+31 is written as 1e+108 and takes no part in the min and max.
                    if (Double.IsNaN(dataValues[i]) || dataValues[i] >= 1e+31)
                    {
                        chart1.Value[0, i] = 1e+108;

                    }
                    else
                    {
                        chart1.Value[0, i] = dataValues[i];
                    }

                    // X values get the same replacement rule as the Y values, independently of
                    // them.
                    if (Double.IsNaN(dataEvents[i]) || dataEvents[i] >= 1e+31)
                    {
                        chart1.XValue[0, i] = 1e+108;
                    }
                    else
                    {
                        chart1.XValue[0, i] = dataEvents[i];
                    }

                    // Only Y values below 1e+31 that are not NaN update the Y extremes. Values 3,
                    // NaN and 7 give a min of 3 and a max of 7.
                    if (dataValues[i] < 1e+31)
                    {
                        if (!Double.IsNaN(dataValues[i]) && dataValues[i] < TrueMinY)
                        {
                            TrueMinY = dataValues[i];
                        }
                        if (!Double.IsNaN(dataValues[i]) && dataValues[i] > TrueMaxY)
                        {
                            TrueMaxY = dataValues[i];
                        }
                    }

                    // The X extremes follow the same filter as the Y extremes.
                    if (dataEvents[i] < 1e+31)
                    {
                        if (!Double.IsNaN(dataEvents[i]) && dataEvents[i] < TrueMinX)
                        {
                            TrueMinX = dataEvents[i];
                        }
                        if (!Double.IsNaN(dataEvents[i]) && dataEvents[i] > TrueMaxX)
                        {
                            TrueMaxX = dataEvents[i];
                        }
                    }

                    // Each point carries its caller label as a tag. Here the parameter is indexed
                    // directly, which is safe because a length mismatch set bError and skipped
                    // this loop.
                    if (Observations != null)
                    {
                        chart1.Point[0, i].Tag = Observations[i];
                        chart1.PointLabelMask = "%L";
                    }

                    // Series 1 and 2 get 1e+108 at every data index, the same value written for
                    // invalid points.
                    chart1.Value[1, i] = 1e+108;
                    chart1.XValue[1, i] = 1e+108;
                    chart1.Value[2, i] = 1e+108;
                    chart1.XValue[2, i] = 1e+108;
                }
            }


            // Six more indices, intEvents through intEvents + 5, get 1e+108 in series 0 to 2. With
            // 10 points these are indices 10 to 15.
            for (int i = intEvents; i <= intEvents + 5; i++)
            {
                for (int j = 0; j <= 2; j++)
                {
                    chart1.Value[j, i] = 1e+108;
                    chart1.XValue[j, i] = 1e+108;
                }
            }

            chart1.CloseData(COD.XValues);
            chart1.CloseData(COD.Values);



            // Runs before the precision calls, because changeXaxisPrecision assigns the X axis
            // Style outright for ranges below 2000 and so replaces these flags there.
            RemoveZeroGridline(chart1);

            // X padding is 1% of the range on each side. X from 0 to 50 gives an axis from -0.5 to
            // 50.5, and a range below 5E-11, such as all X equal, pads by 5 / 100 = 0.05.
            double fudgedRange = Fudge_Range(TrueMaxX - TrueMinX);

            ChangeXMax(chart1, TrueMaxX + fudgedRange / 100);
            ChangeXMin(chart1, TrueMinX - fudgedRange / 100);

            // Y padding is 20% on each side. Y from 10 to 20 gives an axis from 8 to 22, and a
            // flat Y pads by 5 / 5 = 1.
            fudgedRange = Fudge_Range(TrueMaxY - TrueMinY);

            ChangeYMax(chart1, TrueMaxY + fudgedRange / 5);
            ChangeYMin(chart1, TrueMinY - fudgedRange / 5);
            // Label formats and steps come from the unpadded data ranges, not from the padded axis
            // limits.
            changeYaxisPrecision( chart1, Math.Abs(TrueMaxY - TrueMinY) );
            changeXaxisPrecision( chart1, Math.Abs(TrueMaxX - TrueMinX) );
            // Runs last, so the ShowEnds flag is ORed onto the Y style that the earlier steps
            // left.
            Show_Ends(chart1);

            if (Observation != null)
            {
                // Registers the labelling command handler and disables commands 1, 2, 4 and 5.
                // Each call to buildTrendPlot adds its handlers again.
                chart1.UserCommand += new CommandUIEventHandler(UserCommand_Observation);
                chart1.Commands[1].Enabled = false;
                chart1.Commands[2].Enabled = false;
                chart1.Commands[4].Enabled = false;
                chart1.Commands[5].Enabled = false;
            }
            else
            {
                chart1.Commands[6].Enabled = false;
                chart1.Commands[7].Enabled = false;
                chart1.Commands[1].Enabled = false;
                chart1.Commands[2].Enabled = false;
                chart1.Commands[4].Enabled = false;
                chart1.Commands[5].Enabled = false;
            }
            // The clear handler is registered whichever branch ran.
            chart1.UserCommand += new CommandUIEventHandler(UserCommand_Clear_Labels);
            chart1.Highlight.Enabled = true;
        }


        /// <summary>
        /// For command 7, and only on the newest plot, this arms labelling and subscribes the mouse
        /// handler, so clicks then label points.
        /// </summary>
        private void UserCommand_Observation(Object sender, CommandUIEventArgs e)
		{
			Chart chart1 = (Chart)sender;

			if(e.ID == 7 && this.Instance == instance)
			{
				obsflag = true;
				chart1.MouseDown +=new MouseEventHandlerX(MouseDown_Observation);
			}
		}


		/// <summary>
		/// On a click that hits a point while labelling is armed, this turns on labels for that
		/// point in series 0 and sets its tag to the point's label. Point 0 is addressed by point
		/// index alone, and the others by the clicked series and point.
		/// </summary>
		private void MouseDown_Observation(Object sender, MouseEventArgsX e)
		{
			Chart chart1 = (Chart)sender;
			int srs = e.Series;
			int pnt = e.Point;

			if(e.HitType == HitType.Point &&  obsflag)
			{
                chart1.Point[0, pnt].PointLabels = true;
				if(pnt==0)
				    chart1.Point[pnt].Tag = Observation[pnt];
				else
					chart1.Point[srs,pnt].Tag = Observation[pnt];

				chart1.PointLabelMask = "%L";
				chart1.Refresh();
			}
		}

		/// <summary>
		/// For command 3, and only on the newest plot, this disarms labelling and clears the
		/// labels. The mouse handler stays subscribed but does nothing while obsflag is false.
		/// </summary>
		private void UserCommand_Clear_Labels(Object sender, CommandUIEventArgs e)
		{
			Chart chart1 = (Chart)sender;
			
			if(e.ID == 3 && this.Instance == instance)
			{
				obsflag = false;
				Clear_Labels(chart1);
			}			
		}

		
		/// <summary>
		/// For every label index, this restores the point's tag, turns labels off for series 0 and
		/// 1 at that point, and refreshes. The refresh runs once per point, inside the loop.
		/// </summary>
		private void Clear_Labels(Chart chart1)
		{
			for(int ic=0; ic < Observation.Length; ic++)
			{
				chart1.Point[ic].Tag = Observation[ic];
				chart1.Point[ic].PointLabels = false;
				
				for(int jc=0; jc<2; jc++)
				{
					chart1.Point[jc,ic].PointLabels = false;
				}
				chart1.Refresh();
			}
		}


        /// <summary>
        /// Changes the axis only when the given span is under 1E-6, widening each side by 1E-6.
        /// With min = max = 5, the axis becomes 4.999999 to 5.000001, and the 2E-6 range selects 8
        /// decimals with a step of 2.5E-7. A span of 1E-6 or more leaves the axis untouched.
        /// </summary>
        public void updateYaxisRange(Chart chart1, double minimum, double maximum)
        {
            double range = maximum - minimum;
            if (range < 1E-6)
            {
                minimum -= 1E-6;
                maximum += 1E-6;
                range = maximum - minimum;
                ChangeYMin(chart1, minimum);
                ChangeYMax(chart1, maximum);
                changeYaxisPrecision(chart1, range);
            }
        }

        /// <summary>
        /// Extends the current Y axis to take one value, adding 5% of the new span beyond it. On an
        /// axis from 0 to 100, the value 120 gives a max of 120 + 120 / 20 = 126, and -10 gives a
        /// min of -10 - 110 / 20 = -15.5. A value inside the axis changes nothing.
        /// </summary>
        public void updateYaxisRange(Chart chart1, double value)
        {
            bool resized = false;
            double maximum = chart1.AxisY.Max;
            double minimum = chart1.AxisY.Min;
            if (value > maximum)
            {
                resized = true;
                maximum = value + (value - minimum) / 20.0;
            }

            if (value < minimum)
            {
                resized = true;
                minimum = value - (maximum - value) / 20.0;
            }

            double range = maximum - minimum;
            if (resized)
            {
                ChangeYMin(chart1, minimum);
                ChangeYMax(chart1, maximum);
                changeYaxisPrecision(chart1, range);
            }
        }

        /// <summary>
        /// Picks the X label format, decimals and step from a ladder of ascending thresholds, and
        /// the first match returns. A range of 15 gets 1 decimal with step 1, and 0.3 gets 3
        /// decimals with step 0.05. A NaN range fails every test and changes nothing. A negative
        /// range lands in the first branch, with a negative step.
        /// </summary>
        public void changeXaxisPrecision(Chart chart1, double range)
        {
            // The tightest band uses a step of one fifth of the range, so 1E-10 gives a step of
            // 2E-11.
            if (range < 5E-10)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 14;
                chart1.AxisX.Step = range / 5.0;
                chart1.AxisX.Style = AxisStyle.NoTicks;
                return;
            }

            if (range < 2.5E-9)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 12;
                chart1.AxisX.Step = 2.5E-10;
                chart1.AxisX.Style = AxisStyle.NoTicks;
                return;
            }

            if (range < 5E-9)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 11;
                chart1.AxisX.Step = 5E-10;
                chart1.AxisX.Style = AxisStyle.NoTicks;
                return;
            }

            if (range < 2.5E-8)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 11;
                chart1.AxisX.Step = 2.5E-9;
                chart1.AxisX.Style = AxisStyle.NoTicks;
                return;
            }

            if (range < 5E-8)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 10;
                chart1.AxisX.Step = 5E-9;
                chart1.AxisX.Style = AxisStyle.NoTicks;
                return;
            }
            if (range < 2.5E-7)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 9;
                chart1.AxisX.Step = 2.5E-8;
                chart1.AxisX.Style = AxisStyle.NoTicks;
                return;
            }


            if (range < 5E-7)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 9;
                chart1.AxisX.Step = 5E-8;
                chart1.AxisX.Style = AxisStyle.NoTicks;
                return;
            }

            if (range < 2.5E-6)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 8;
                chart1.AxisX.Step = 2.5E-7;
                chart1.AxisX.Style = AxisStyle.NoTicks;
                return;
            }

            if (range < 5E-6)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 7;
                chart1.AxisX.Step = 5E-7;
                chart1.AxisX.Style = AxisStyle.NoTicks;
                return;
            }

            if (range < 2.5E-5)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 7;
                chart1.AxisX.Step = 2.5E-6;
                chart1.AxisX.Style = AxisStyle.NoTicks;
                return;
            }

            if (range < 5E-5)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 6;
                chart1.AxisX.Step = 5E-6;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            if (range < 0.00025)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 6;
                chart1.AxisX.Step = 2.5E-5;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            if (range < 0.0005)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 5;
                chart1.AxisX.Step = 5E-5;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            if (range < 0.0025)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 5;
                chart1.AxisX.Step = 0.00025;
                chart1.AxisX.Style = AxisStyle.NoTicks;
                return;
            }

            if (range < 0.005)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 5;
                chart1.AxisX.Step = 0.0005;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            if (range < 0.025)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 4;
                chart1.AxisX.Step = 0.002;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            if (range < 0.05)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 4;
                chart1.AxisX.Step = 0.005;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            if (range < 0.1)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 3;
                chart1.AxisX.Step = 0.01;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            if (range < 0.25)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 3;
                chart1.AxisX.Step = 0.02;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            if (range < 0.5)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 3;
                chart1.AxisX.Step = 0.05;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            if (range < 1.0)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 2;
                chart1.AxisX.Step = 0.1;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            if (range < 2.5)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 2;
                chart1.AxisX.Step = 0.2;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            if (range < 5)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 2;
                chart1.AxisX.Step = 0.5;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            if (range < 20)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 1;
                chart1.AxisX.Step = 1.0;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            if (range < 200)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 1;
                chart1.AxisX.Step = 10.0;
                chart1.AxisX.Style = AxisStyle.ShowEnds;
                return;
            }

            // From 2000 upward, Style is no longer assigned and keeps its previous value.
            if ( range < 2000 ) {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 200.0;
                return;
            } 

            if (range < 20000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 1000.0;
                return;
            }

            if (range < 100000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 10000.0;
                return;
            }

            if (range < 200000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 20000;
                return;
            }

            if (range < 500000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 50000;
                return;
            }

            if (range < 800000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 80000;
                return;
            }

            if (range < 1000000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 100000;
                return;
            }

            // Reached only for ranges of 1000000 or more. The step becomes a tenth of the range,
            // so 5000000 gives a step of 500000.
            if ( range > 100000) {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = range / 10;
            }
        }

        /// <summary>
        /// Uses the same ladder idea for the Y axis, with a lower first threshold of 5E-11. Only
        /// the tightest branch changes style, setting a frame on the whole chart's axes. A range of
        /// 0.3 gets 3 decimals with step 0.05. Ranges from 5E-9 up to 2.5E-8 get a step of 5E-10,
        /// the same as the band below.
        /// </summary>
        public void changeYaxisPrecision( Chart chart1, double range) {
            if (range < 5E-11)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 15;
                chart1.AxisY.Step = range / 5.0;
                chart1.AxesStyle = AxesStyle.Frame;
                return;
            }

            if (range < 5E-10)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 12;
                chart1.AxisY.Step = 5.0E-11;
                return;
            }

            if (range < 2.5E-9)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 12;
                chart1.AxisY.Step = 2.5E-10;
                return;
            }

            if (range < 5E-9)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 11;
                chart1.AxisY.Step = 5.0E-10;
                return;
            }

            if (range < 2.5E-8)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 10;
                chart1.AxisY.Step = 5.0E-10;
                return;
            }

            if (range < 5E-8)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 10;
                chart1.AxisY.Step = 5.0E-9;
                return;
            }

            if (range < 2.5E-7)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 9;
                chart1.AxisY.Step = 2.5E-8;
                return;
            }

            if (range < 5E-7)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 9;
                chart1.AxisY.Step = 5.0E-8;
                return;
            }

            if (range < 2.5E-6)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 8;
                chart1.AxisY.Step = 2.5E-7;
                return;
            }

            if (range < 5E-6)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 7;
                chart1.AxisY.Step = 5.0E-7;
                return;
            }

            if (range < 2.5E-5)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 7;
                chart1.AxisY.Step = 2.5E-6;
                return;
            }

            if (range < 5E-5)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 6;
                chart1.AxisY.Step = 5.0E-6;
                return;
            }

            if (range < 0.00025)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 6;
                chart1.AxisY.Step = 0.000025;
                return;
            }

            if (range < 0.0005)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 5;
                chart1.AxisY.Step = 0.00005;
                return;
            }

            if (range < 0.0025)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 5;
                chart1.AxisY.Step = 0.00025;
                return;
            }

            if (range < 0.005)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 5;
                chart1.AxisY.Step = 0.0005;
                return;
            }

            if (range < 0.025)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 4;
                chart1.AxisY.Step = 0.002;
                return;
            }

            if (range < 0.05)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 4;
                chart1.AxisY.Step = 0.005;
                return;
            }

            if (range < 0.1)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 3;
                chart1.AxisY.Step = 0.01;
                return;
            }

            if (range < 0.25)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 3;
                chart1.AxisY.Step = 0.02;
                return;
            }

            if (range < 0.5)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 3;
                chart1.AxisY.Step = 0.05;
                return;
            }

            if (range < 1)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 2;
                chart1.AxisY.Step = 0.1;
                return;
            }

            if (range < 2.5)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 2;
                chart1.AxisY.Step = 0.2;
                return;
            }

            if (range < 5)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 2;
                chart1.AxisY.Step = 0.5;
                return;
            }

            if (range < 20)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 1;
                chart1.AxisY.Step = 1.0;
                return;
            }

            if (range < 200)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 1;
                chart1.AxisY.Step = 10.0;
                return;
            }

            if (range < 2000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 100.0;
                return;
            }

            if (range < 20000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 1000.0;
                return;
            }

            if (range < 100000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 10000.0;
                return;
            }

            if (range < 200000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 20000;
                return;
            }

            if (range < 500000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 50000;
                return;
            }

            if (range < 800000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 80000;
                return;
            }

            if (range < 1000000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 100000;
                return;
            }

            // As for X, this is reached only at 1000000 or more, and the step is a tenth of the
            // range.
            if (range > 100000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = range / 10;
            }
        }

		/// <summary>
		/// Setting NoGrids and then XOR-ing the same flag leaves the NoGrids bit clear. Any flags
		/// from before the first assignment are replaced rather than kept.
		/// </summary>
		private static void RemoveZeroGridline(Chart chart1)
		{
			chart1.AxisX.Style = AxisStyle.NoGrids;
			chart1.AxisY.Style = AxisStyle.NoGrids;
			chart1.AxisX.Style = chart1.AxisX.Style ^ AxisStyle.NoGrids;
			chart1.AxisY.Style = chart1.AxisY.Style ^ AxisStyle.NoGrids;
		}

		/// <summary>
		/// These four setters write one limit each and do not touch label precision. Callers that
		/// need matching labels call the precision methods themselves.
		/// </summary>
		private static void ChangeYMin(Chart chart1, double minimum)
		{
			chart1.AxisY.Min = minimum;
		}

		private static void ChangeYMax(Chart chart1, double maximum)
		{
			chart1.AxisY.Max = maximum;
		}

		private static void ChangeXMax(Chart chart1, double maximum)
		{
			chart1.AxisX.Max = maximum;
		}
		private static void ChangeXMin(Chart chart1, double minimum)
		{
			chart1.AxisX.Min = minimum;
		}

		/// <summary>
		/// Must be called before draw_Theil_Sen_Line or draw_Trend_Line, which dereference this
		/// field.
		/// </summary>
		public void set_Graph(Graph current_graph)
		{
			this.graph = current_graph;
		}

        /// <summary>
        /// Stands in 5 for any range below 5E-11, including zero, negative and negative infinity,
        /// so that a flat axis still gets nonzero padding.
        /// </summary>
        private static double Fudge_Range(double range)
        {
            if (range < 5E-11)
            {
                return 5;
            }
            else
            {
                return range;
            }

        }

		/// <summary>
		/// ORs the flag in, so the Y style bits already set are kept.
		/// </summary>
		private void Show_Ends(Chart chart1)
		{
			chart1.AxisY.Style = chart1.AxisY.Style | AxisStyle.ShowEnds;
		}

		/// <summary>
		/// Sets all four limits directly, with no padding and no label precision change.
		/// </summary>
		public void set_Size(Chart chart1, double minX, double minY, double maxX, double maxY)
		{

			chart1.AxisX.Min = minX;
            chart1.AxisY.Min = minY;
			chart1.AxisX.Max = maxX;
			chart1.AxisY.Max = maxY;
		}

        /// <summary>
        /// Draws a line between the smallest and largest X of the plotted data, with Y taken from
        /// GraphLib at each end. The Y axis is widened first so both ends are visible. For example,
        /// on an axis from 0 to 10, a lower Y of -3 moves the min to -4, and an upper Y of 12 moves
        /// the max to 13.
        /// </summary>
        public void draw_Theil_Sen_Line(Chart chart1, double Slope, double Intercept, System.Drawing.Drawing2D.DashStyle dashStyle, Color color, string Label)
        {
            double minimum = graph.Chart1.AxisY.Min;
            double maximum = graph.Chart1.AxisY.Max;
            // The range is captured once, so both widenings pad by a tenth of the original span,
            // not of the widened one.
            double range = maximum - minimum;

            double[] objArray = (double[])this.objEventData[0];
            int n = objArray.Length;

            // n is the full length of the first event array, including any entries that were
            // plotted as 1e+108.
            double minX = GStat.calc_Minimum(n, objArray);
            double maxX = GStat.calc_Maximum(n, objArray);
            double lowerY = GraphLib.calc_Y_Coordinate(minX, Slope, Intercept);
            double upperY = GraphLib.calc_Y_Coordinate(maxX, Slope, Intercept);

            if (lowerY < minimum)
            {
                ChangeYMin(chart1, lowerY - range / 10.0);
            }

            if (lowerY > maximum)
            {
                ChangeYMax(chart1, lowerY + range / 10.0);
            }

            // Re-read so that the upper end is tested against the limits as changed by the lower
            // end. The changes are made on chart1 but read from graph.Chart1, so they are seen
            // here only when both refer to the same chart.
            minimum = graph.Chart1.AxisY.Min;
            maximum = graph.Chart1.AxisY.Max;

            if (upperY < minimum)
            {
                ChangeYMin(chart1, upperY - range / 10.0);
            }

            if (upperY > maximum)
            {
                ChangeYMax(chart1, upperY + range / 10.0);
            }

            draw_Line(graph.Chart1, minX, lowerY, maxX, upperY, Label, dashStyle, color);
        }

        /// <summary>
        /// Uses the current axis box and the line's slope and intercept. Only when
        /// REG.Fit_Regression_Line returns true is the line fitted again against the event data by
        /// GraphLib, and that fit's end points are the ones drawn. On false nothing is drawn.
        /// </summary>
        public void draw_Trend_Line(Chart chart1, double Slope, double Intercept, System.Drawing.Drawing2D.DashStyle dashStyle, Color color, string Label)
        {
            double minX = graph.Chart1.AxisX.Min;
            double maxX = graph.Chart1.AxisX.Max;
            double minY = graph.Chart1.AxisY.Min;
            double maxY = graph.Chart1.AxisY.Max;
            double newX1, newY1, newX2, newY2;

            double[] objArray = (double[])this.objEventData[0];

            if (REG.Fit_Regression_Line(minX, maxX, minY, maxY, Slope, Intercept, out newX1, out newX2, out newY1, out newY2))
            {
                GraphLib.Fit_Line_To_Data(objArray.Length, minX, maxX, minY, maxY, Slope, Intercept, objArray, out newX1, out newX2, out newY1, out newY2);
                this.draw_Line(this.graph.Chart1, newX1, newY1, newX2, newY2, Label, dashStyle, color);
            }
        }

        /// <summary>
        /// Appends one line series after the existing ones and writes two points into it, at
        /// indices 0 and 1. The point count stays at NValues.
        /// </summary>
        public void draw_Line(Chart chart1, double x1, double y1, double x2, double y2, string label, System.Drawing.Drawing2D.DashStyle style, System.Drawing.Color color)
        {
            chart1.Refresh();

            // The current series count becomes the new series' index. With 3 series, the line goes
            // into index 3 and the count becomes 4.
            int idSeries = chart1.NSeries;
            chart1.OpenData(COD.Values | COD.AllocHidden, idSeries + 1, chart1.NValues);
            chart1.OpenData(COD.XValues | COD.AllocHidden, idSeries + 1, chart1.NValues);

            chart1.Series[idSeries].Gallery = Gallery.Lines;
            chart1.Series[idSeries].LineStyle = style;
            chart1.Series[idSeries].LineWidth = 2;
            chart1.Series[idSeries].Color = color;
            chart1.Series[idSeries].MarkerShape = MarkerShape.None;
            chart1.Series[idSeries].PointLabels = false;

            chart1.Value[idSeries, 0] =  y1;
            chart1.Value[idSeries, 1] = y2;

            chart1.XValue[idSeries, 0] = x1;
            chart1.XValue[idSeries, 1] = x2;

            // Empty tags keep the line's two points from showing label text under the chart-wide
            // "%L" mask.
            chart1.Point[idSeries, 0].Tag = "";
            chart1.Point[idSeries, 1].Tag = "";

            chart1.PointLabelMask = "%L";


            // Closed in the reverse order of opening, as in buildTrendPlot.
            chart1.CloseData(COD.XValues);
            chart1.CloseData(COD.Values);
        }
    }
}
