/*
 * Draws one or more line series of (X, Y) points on a ChartFX chart. The data comes either from
 * supplied X arrays, optionally split into one series per group, or from a single Y array whose X
 * values count up from a start value. Each constructor configures the chart and its statistics
 * legend through setChart, takes the next value of the static counter, then runs the matching
 * buildTimeSeries. That method copies the data into fields and writes the points, using 1.0e+108
 * for NaN or oversized entries and for padding. It then widens the axis limits, picks label
 * precision from the changeXaxisPrecision/changeYaxisPrecision ladders, and registers handlers
 * that let the newest instance label clicked points and clear them again. Lines added later
 * through draw_Trend_Line and draw_Line go into a new series, and draw_Trend_Line needs set_Graph
 * to have been called first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX;
using Microsoft.Win32;
using BlockC;

namespace CyriRel
{
	/// <summary>
	/// Summary description for TimeSeries.
	/// </summary>
	public class CTimeSeries : CGraphics
	{
		/// <summary>
		/// Shared by all instances. Each constructor pre-increments it, so it holds the number of
		/// CTimeSeries built so far, and the command handlers compare against it so that only the
		/// most recently built instance reacts.
		/// </summary>
		public static int instance = 0;
		VarValTable varValTable = VarValTable.CreateInstance();
		/// <summary>
		/// Supplied through set_Graph. draw_Trend_Line reads the axis limits of its Chart1 and
		/// draws onto that chart, so set_Graph must run before any trend line is drawn.
		/// </summary>
		Graph graph = null;
		/// <summary>
		/// Flipped by draw_Line each time it is given a non-empty label; the value from before the
		/// flip is what goes to put_Label.
		/// </summary>
		bool flag = false;
		/// <summary>
		/// Set by command 7 and cleared by command 3; MouseDown_Observation labels clicked points
		/// only while it is true.
		/// </summary>
		bool obsflag = false;
		/// <summary>
		/// This object's own number from the static counter; it equals instance only until another
		/// CTimeSeries is constructed.
		/// </summary>
		int Instance = 0;
		/// <summary>
		/// Outer array rebuilt by buildTimeSeries. Element 0 holds the X values and is read again
		/// by draw_Trend_Line. Only the outer array is new: its elements are references to the
		/// caller's double arrays.
		/// </summary>
		object[] objEventData = null;

		/// <summary>
		/// Outer copy of the caller's value arrays; element 0 holds the Y values that get plotted.
		/// </summary>
		object[] objValueData = null;

		/// <summary>
		/// The non-null entries of the group vector, in input order, stored by the grouped build.
		/// </summary>
		string[] GroupData = null;
		/// <summary>
		/// One label per observation: the caller's strings if supplied, otherwise "1", "2", … up to
		/// the point count. Clear_Labels and MouseDown_Observation index it by point position.
		/// </summary>
		string[] Observation = null;


		/// <summary>
		/// Grouped form. X values come from objEventData[0] and Y values from objValueData[0], and
		/// a non-null GroupVector splits the points into one series per group. The chart is
		/// configured, the instance number taken, and only then is data written.
		/// </summary>
		public CTimeSeries(Chart chart1, string title, string EventLabel,
			string ValueLabel, string[] GroupVector, string[] Observations, BlockC.AnalysisStudy[] Legend, object[] objEventData, object[] objValueData, bool bw_flag)
			: 
			base(chart1, title, EventLabel, ValueLabel, GroupVector, objValueData, objEventData, bw_flag)
		{
			// Gallery, tooltip and statistics legend are set up before any point is written.
			setChart(chart1, Legend);

			// Pre-increment: the first instance gets 1, the second 2, and so on. From here on the
			// command handlers of older instances stop responding.
			Instance = ++instance;

			buildTimeSeries(chart1, Observations, objEventData, objValueData, GroupVector);


		} // CTimeSeries 

		/// <summary>
		/// Single-series form. Only Y values are given, X values are generated as Start_Value,
		/// Start_Value+1, …, and the base receives null for both the group vector and the event
		/// data.
		/// </summary>
		public CTimeSeries(Chart chart1, string title, string EventLabel,
			string ValueLabel, string[] Observations, int Start_Value, BlockC.AnalysisStudy[] Legend, object[] objValueData, bool bw_flag)
			: 
			base(chart1, title, EventLabel, ValueLabel, null, objValueData, null, bw_flag)
		{
			setChart(chart1, Legend);

			Instance = ++instance;

			// The X positions generated by this overload become objEventData, so later trend lines
			// use them.
			buildTimeSeries(chart1, Start_Value, Observations, objValueData);


		} // CTimeSeries 
		/// <summary>
		/// Attaches a fresh statistics object with no studies and switches the chart to a line
		/// gallery with size-2 markers, hover highlight, editing and an "X = , Y = " tooltip. It
		/// also hides the per-series legend. Only when a legend array is given are its studies
		/// loaded and the statistics legend box shown, on a wheat background.
		/// </summary>
		private void setChart(Chart chart1, BlockC.AnalysisStudy[] Legend)
		{
			SysaVo.ChartFX.Statistical.WinForms.Statistics STATS = new SysaVo.ChartFX.Statistical.WinForms.Statistics();
			// Cleared before the chart is assigned, so the legend shows only what LoadAS adds.
			STATS.Studies.Clear();
			STATS.Chart = chart1; // the "ChartX" control.
			chart1.Gallery = SysaVo.ChartFX.Gallery.Lines;
			chart1.SerLegBox = false;
			chart1.Highlight.Enabled = true;
			chart1.AllowEdit = true;
			chart1.TipMask = "[X = %x, Y = %v]";
			chart1.MarkerSize = 2;
			if (Legend != null)
			{
				LoadAS(STATS, Legend);
				STATS.LegendBox = true;
				STATS.LegendBoxObj.BackColor = Color.Wheat;
			}

		} // end setChart

		/// <summary>
		/// Turns each AnalysisStudy item into one statistics study row, keeping array order and
		/// item order. Null entries in the legend array are skipped, and an empty array adds
		/// nothing.
		/// </summary>
		private void LoadAS(SysaVo.ChartFX.Statistical.WinForms.Statistics STATS, AnalysisStudy[] legend)
		{

			// The first pass counts the non-null entries so the compact array has exactly that
			// length. For example, {S1, null, S2} gives p = 2 and used_Legends = {S1, S2}.
			int p = 0;
			int c;
			for (c = 0; c < legend.Length; c++)
			{
				if (legend[c] != null)
				{
					p++;
				}
			}
			AnalysisStudy[] used_Legends = new AnalysisStudy[p];
			p = 0;
			int e;
			for (e = 0; e < legend.Length; e++)
			{
				if (legend[e] != null)
				{
					used_Legends[p] = legend[e];
					p++;
				}
			}

			// The four type tests are independent; an item whose type matches none of them adds no
			// row.
			foreach (AnalysisStudy obj in used_Legends)
			{
				foreach (AnalysisStudy.ITEMS itm in obj.list)
				{
					// A plain name becomes a custom study carrying only its text.
					if (itm.type == AnalysisStudy.Type.NAME)
					{
						string nm = itm.text;
						SysaVo.ChartFX.Statistical.WinForms.StudyCustom s1 = new SysaVo.ChartFX.Statistical.WinForms.StudyCustom(1, nm);
						STATS.Studies.Add(s1);
					}
					// A name with a double value is displayed with four decimals.
					if (itm.type == AnalysisStudy.Type.NAME_VALUE)
					{
						
						SysaVo.ChartFX.Statistical.WinForms.Study s1 = new SysaVo.ChartFX.Statistical.WinForms.Study(SysaVo.ChartFX.Statistical.WinForms.StudyType.Custom, 1);
						s1.Text = itm.text;
						s1.Value = itm.dataValue;
						s1.Decimals = 4;
						STATS.Studies.Add(s1);
					}
					// A message row gets text only; no value is set.
					if (itm.type == AnalysisStudy.Type.MESSAGE)
					{
						SysaVo.ChartFX.Statistical.WinForms.Study s1 = new SysaVo.ChartFX.Statistical.WinForms.Study(SysaVo.ChartFX.Statistical.WinForms.StudyType.Custom, 1);
						s1.Text = itm.text;
						STATS.Studies.Add(s1);
					}
					// The integer is widened to double and displayed with no decimals.
					if (itm.type == AnalysisStudy.Type.NAME_INT)
					{
						SysaVo.ChartFX.Statistical.WinForms.Study s1 = new SysaVo.ChartFX.Statistical.WinForms.Study(SysaVo.ChartFX.Statistical.WinForms.StudyType.Custom, 1);
						s1.Text = itm.text;
						s1.Value = (double)itm.intValue;
						s1.Decimals = 0;
						STATS.Studies.Add(s1);
					}
				} // end foeach obj
			} // end foreach

		} // end LoadAS

		/// <summary>
		/// Builds one series from objValuesData[0] with generated X values. The inputs are copied
		/// into objEventData, objValueData and Observation, and points are written only if a
		/// supplied observation list has the same length as the Y array. The trailing padding, axis
		/// limits, label precision and command handlers are set up in every case.
		/// </summary>
		public void buildTimeSeries(Chart chart1,
			int Start_Value,
			String[] Observations,
			object[] objValuesData)
		{
			bool notMatch = false;
			double mintemp1 = double.MaxValue;
			double mintemp2 = double.MaxValue;
			double maxtemp1 = double.MinValue;
			double maxtemp2 = double.MinValue;
			double[] a = null;
			// Only element 0 of the value list is plotted; any further elements are only copied.
			double[] b = (double[])objValuesData[0];

			int objValuesLgth = objValuesData.Length;

			int lengthb = b.Length;
			// The point count is the length of the Y array.
			int obsLength = lengthb;
			int obsSize = 0;

			int size = 0;
			// Replaces any earlier event data with the generated X array.
			objEventData = new object[1];
			a = new double[obsLength];

			int k;
			// For example, Start_Value 1 with four Y values gives X = 1, 2, 3, 4, and Start_Value
			// 0 gives 0 to 3.
			for (k = 0; k < obsLength; k++)
			{
				a[k] = ((double)k) + Start_Value;
			}

			objEventData[0] = a;

			objValueData = new object[objValuesLgth];
			int s;
			for (s = 0; s < objValuesLgth; s++)
			{
				objValueData[s] = objValuesData[s];
			}

			if (obsLength != lengthb)
			{
				notMatch = true;
			}

			// Supplied labels are copied. A count that differs from the Y length blocks all point
			// writing below, while padding and axis setup still run.
			if (Observations != null)
			{
				obsSize = Observations.Length;
				Observation = new string[obsSize];

				int c;
				for (c = 0; c < obsSize; c++)
				{
					Observation[c] = Observations[c];
				}

				if (obsLength != obsSize)
				{
					notMatch = true;
				}
			}
			else
			{
				// Default labels are 1-based: three points get "1", "2", "3".
				Observation = new string[obsLength];
				int h;
				for (h = 0; h < obsLength; h++)
				{
					Observation[h] = (h + 1).ToString();
				}
			}

			// Opens the Y and X buffers for writing; they stay open until all points are written
			// and are closed in reverse order below.
			chart1.OpenData(COD.Values, size, -1);

			chart1.OpenData(COD.XValues, size, -1);


			// On a mismatch nothing is plotted, and the min/max trackers keep their starting
			// extremes.
			if (notMatch == false)
			{
				int i;
				for (i = 0; i < obsLength; i++)
				{
					// NaN, or anything at or above 1.0e+31, is written as 1.0e+108 instead of the
					// value; X follows the same rule just below.
					if (double.IsNaN(b[i]) || b[i] >= 1.0e+031)
					{
						chart1.Value[0, i] = 1.0e+108;
					}
					else
						chart1.Value[0, i] = b[i];

					if (double.IsNaN(a[i]) || a[i] >= 1.0e+031)
					{
						chart1.XValue[0, i] = 1.0e+108;
					}
					else
						chart1.XValue[0, i] = a[i];

					// The trackers take only non-NaN values below 1.0e+31, exactly the values
					// written unchanged above, so entries replaced by 1.0e+108 do not affect the
					// axis limits.
					if (b[i] < 1.0e+031)
					{
						if ((!double.IsNaN(b[i])) && (b[i] < mintemp2))
							mintemp2 = b[i];
						if ((!double.IsNaN(b[i])) && (b[i] > maxtemp2))
							maxtemp2 = b[i];
					}

					if (a[i] < 1.0e+031)
					{
						if ((!double.IsNaN(a[i])) && (a[i] < mintemp1))
							mintemp1 = a[i];
						if ((!double.IsNaN(a[i])) && (a[i] > maxtemp1))
							maxtemp1 = a[i];
					}

					// Each point's tag carries its observation label, and the "%L" mask makes the
					// tag the text shown when that point's labels are on.
					if (Observations != null)
					{
						chart1.Point[0, i].Tag = Observations[i];
						chart1.PointLabelMask = "%L";


					}
					// Series 1 and 2 receive 1.0e+108 at every index written for series 0.
					chart1.Value[1, i] = 1.0e+108;
					chart1.XValue[1, i] = 1.0e+108;
					chart1.Value[2, i] = 1.0e+108;
					chart1.XValue[2, i] = 1.0e+108;


				} // for
			}


			int j;
			// Six extra indices, obsLength through obsLength+5 inclusive, get 1.0e+108 in series 0
			// to 2; with 10 points that is indices 10 to 15.
			for (j = obsLength; j <= obsLength+5; j++)
			{
				int g;
				for (g = 0; g <= 2; g++)
				{
					chart1.Value[g, j] = 1.0e+108;
					chart1.XValue[g, j] = 1.0e+108;
				}
			}
			chart1.CloseData(COD.XValues);
			chart1.CloseData(COD.Values);


			// Runs before the precision ladders and Show_Ends, which set style bits again
			// afterwards; calling it after them would wipe those bits.
			RemoveZeroGridline(chart1);

			// X limits are padded by 1% of the range and Y limits by 20%. For example, X from 1 to
			// 11 gives range 10 and limits 0.9 to 11.1, and Y from 2 to 7 gives range 5 and limits
			// 1 to 8. A constant Y gives range 0, which Fudge_Range turns into 5, so the limits
			// become value−1 to value+1.
			double xrange = Fudge_Range(maxtemp1 - mintemp1);
			double yrange = Fudge_Range(maxtemp2 - mintemp2);
			ChangeXMax(chart1, maxtemp1 + xrange / 100.0);
			ChangeXMin(chart1, mintemp1 - xrange / 100.0);
			ChangeYMax(chart1, maxtemp2 + yrange / 5.0);
			ChangeYMin(chart1, mintemp2 - yrange / 5.0);



			// Precision is chosen from the unpadded data range.
			changeYaxisPrecision(chart1, Math.Abs(maxtemp2 - mintemp2));
			changeXaxisPrecision(chart1, Math.Abs(maxtemp1 - mintemp1));

			// Adds ShowEnds to the Y style after RemoveZeroGridline cleared it.
			Show_Ends(chart1); // not really needed for reports

			// Command 7 turns on click labelling, and commands 1, 2, 4 and 5 are disabled. The
			// handlers are added to the chart's event on every build, so building twice on one
			// chart attaches them twice.
			if (Observation != null)
			{
				chart1.UserCommand += new SysaVo.ChartFX.CommandUIEventHandler(UserCommand_Observation);
				chart1.Commands[1].Enabled = false;
				chart1.Commands[2].Enabled = false;
				chart1.Commands[4].Enabled = false;
				chart1.Commands[5].Enabled = false;


			} // end if
			else
			{
				chart1.Commands[6].Enabled = false;
				chart1.Commands[7].Enabled = false;
				chart1.Commands[1].Enabled = false;
				chart1.Commands[2].Enabled = false;
				chart1.Commands[4].Enabled = false;
				chart1.Commands[5].Enabled = false;
			}


			// Command 3 clears the labels again.
			chart1.UserCommand += new SysaVo.ChartFX.CommandUIEventHandler(UserCommand_Clear_Labels);
			chart1.Highlight.Enabled = true;



		} // buildTimeSeries for 1 parameter

		/// <summary>
		/// Grouped build with X from objEventsData[0] and Y from objValuesData[0]. Without a group
		/// vector every point goes to series 0. With one, each entry of the list from
		/// get_Group_Items gets its own series, and matching points are packed into consecutive
		/// indices of that series. Three series after the group series receive 1.0e+108 at every
		/// used index. Padding, axis limits, precision and handlers then follow as in the
		/// single-series build.
		/// </summary>
		public void buildTimeSeries(Chart chart1,
			String[] Observations,
			object[] objEventsData,
			object[] objValuesData,
			String[] GroupVector)
		{
			bool notMatch = false;
			double mintemp1 = double.MaxValue;
			double mintemp2 = double.MaxValue;
			double maxtemp1 = double.MinValue;
			double maxtemp2 = double.MinValue;
			double[] a = (double[])objEventsData[0];
			double[] b = (double[])objValuesData[0];
			String[] groups = null;
			string[] t2 = null;
			int s_Cnt = 0;
			int objEventsLgth = objEventsData.Length;
			int objValuesLgth = objValuesData.Length;

			int lengtha = a.Length;
			int lengthb = b.Length;
			int obsSize = 0;
			// Number of data series; stays 1 when there is no group vector.
			int parametercnt = 1;

			objEventData = new object[objEventsLgth];
			int c;
			for (c = 0; c < objEventsLgth; c++)
			{
				objEventData[c] = objEventsData[c];
			}

			objValueData = new object[objValuesLgth];
			int h;
			for (h = 0; h < objValuesLgth; h++)
			{
				objValueData[h] = objValuesData[h];
			}

			// X and Y must be the same length, and a supplied observation list must match the X
			// length, or no points are written.
			if (lengtha != lengthb)
			{
				notMatch = true;
			}

			int i;
			if (Observations != null)
			{
				obsSize = Observations.Length;
				Observation = new string[obsSize];
				for (i = 0; i < obsSize; i++)
				{
					Observation[i] = (String)Observations[i];
				}

				if (lengtha != obsSize)
				{
					notMatch = true;
				}
			}
			else
			{
				Observation = new string[lengtha];
				int j;
				for (j = 0; j < lengtha; j++)
				{
					Observation[j] = (j + 1).ToString();
				}
			}

			// Two passes compact the non-null group labels into t2, leaving their count in s_Cnt.
			if (GroupVector != null)
			{
				int k = 0;
				for (; k < GroupVector.Length; k++)
				{
					if (GroupVector[k] != null)
					{
						s_Cnt = s_Cnt + 1;
					}
				}

				t2 = new string[s_Cnt];
				s_Cnt = 0;
				k = 0;
				for (; k < GroupVector.Length; k++)
				{
					if (GroupVector[k] != null)
					{
						t2[s_Cnt] = GroupVector[k];
						s_Cnt = s_Cnt + 1;
					}
				}
			}

			int m;
			if (GroupVector != null)
			{
				// The series count is this list's length; the list is computed from the full
				// vector, null entries included.
				groups = ScoutLib.GraphLib.get_Group_Items(GroupVector);

				GroupData = new string[s_Cnt];
				for (m = 0; m < s_Cnt; m++)
				{
					GroupData[m] = t2[m];
				}

				parametercnt = groups.Length;
			}



			// Both buffers are opened with the group count as the series count.
			chart1.OpenData(COD.Values, parametercnt, -1);

			chart1.OpenData(COD.XValues, parametercnt, -1);

			// Highest per-series index written across all groups; the trailing padding starts just
			// after it.
			int maximum = 0;
			if (notMatch == false)
			{
				int k = 0;
				// For each group, every point is scanned in input order and the matching ones are
				// numbered 0, 1, 2 … within that group's series. For example, if the groups came
				// back as A, B and the vector is A, B, A, points 0 and 2 land at indices 0 and 1
				// of series 0, point 1 lands at index 0 of series 1, and maximum becomes 1.
				for (; k < parametercnt; k++)
				{
					int counter = -1;
					int i1 = 0;
					for (; i1 < lengtha; i1++)
					{
						// GroupVector is indexed by point position, so it needs at least as many
						// entries as there are X values. String == compares text in C#, so equal
						// labels match even when they are different objects.
						if (((GroupVector == null) || (GroupVector[i1] == groups[k])))
						{
							counter++;
							if (counter > maximum)
							{
								maximum = counter;
							}

							// Same rule as the single-series build: NaN, or values at or above
							// 1.0e+31, become 1.0e+108.
							if (double.IsNaN(b[i1]) || b[i1] >= 1.0e+031)
							{
								chart1.Value[k, counter] = 1.0e+108;
							}
							else
								chart1.Value[k, counter] = b[i1];
							if (double.IsNaN(a[i1]) || a[i1] >= 1.0e+031)
							{
								chart1.XValue[k, counter] = 1.0e+108;
							}
							else
								chart1.XValue[k, counter] = a[i1];

							// Min and max are pooled over every group, so all series share one set
							// of axis limits.
							if (b[i1] < 1.0e+031)
							{
								if ((!double.IsNaN(b[i1])) && (b[i1] < mintemp2))
									mintemp2 = b[i1];
								if ((!double.IsNaN(b[i1])) && (b[i1] > maxtemp2))
									maxtemp2 = b[i1];
							}

							if (a[i1] < 1.0e+031)
							{
								if ((!double.IsNaN(a[i1])) && (a[i1] < mintemp1))
									mintemp1 = a[i1];
								if ((!double.IsNaN(a[i1])) && (a[i1] > maxtemp1))
									maxtemp1 = a[i1];
							}


							// The tag comes from the original point position i1, not from the
							// per-group index.
							if (Observations != null)
							{
								chart1.Point[k, counter].Tag = Observations[i1];
								chart1.PointLabelMask = "%L";
							}


							// The three series right after the group series, indices parametercnt
							// to parametercnt+2, receive 1.0e+108 at every used index.
							chart1.Value[(parametercnt), counter] = 1.0e+108;
							chart1.XValue[(parametercnt), counter] = 1.0e+108;
							chart1.Value[1 + (parametercnt), counter] = 1.0e+108;
							chart1.XValue[1 + (parametercnt), counter] = 1.0e+108;
							chart1.Value[2 + (parametercnt), counter] = 1.0e+108;
							chart1.XValue[2 + (parametercnt), counter] = 1.0e+108;
						}

					} // for

				}
			}

			int t;
			// Three padding indices, maximum+1 to maximum+3, are written for every group series
			// and the three extra ones; with maximum 1 they are indices 2, 3 and 4. If no point
			// was written, maximum stays 0 and the padding lands at 1 to 3.
			for (t = maximum + 1; t < maximum + 4; t++)
			{
				int g;
				for (g = 0; g <= (parametercnt) + 2; g++)
				{
					chart1.Value[g, t] = 1.0e+108;
					chart1.XValue[g, t] = 1.0e+108;
				}
			}



			chart1.CloseData(COD.XValues);
			chart1.CloseData(COD.Values);




			RemoveZeroGridline(chart1);

			double xrange = Fudge_Range(maxtemp1 - mintemp1);
			double yrange = Fudge_Range(maxtemp2 - mintemp2);
			ChangeXMax(chart1, (maxtemp1 + xrange / 100.0));
			ChangeXMin(chart1, (mintemp1 - xrange / 100.0));
			// The top Y padding here is one sixth of the range while the bottom keeps one fifth;
			// for example, Y from 0 to 6 gives limits −1.2 to 7.
			ChangeYMax(chart1, maxtemp2 + yrange / 6.0);
			ChangeYMin(chart1, mintemp2 - yrange / 5.0);


			changeYaxisPrecision(chart1, Math.Abs(maxtemp2 - mintemp2));
			changeXaxisPrecision(chart1, Math.Abs(maxtemp1 - mintemp1));

			Show_Ends(chart1); // not really needed for reports

			if (Observation != null)
			{
				chart1.UserCommand += new SysaVo.ChartFX.CommandUIEventHandler(UserCommand_Observation);
				chart1.Commands[1].Enabled = false;
				chart1.Commands[2].Enabled = false;
				chart1.Commands[4].Enabled = false;
				chart1.Commands[5].Enabled = false;


			} // end if
			else
			{
				chart1.Commands[6].Enabled = false;
				chart1.Commands[7].Enabled = false;
				chart1.Commands[1].Enabled = false;
				chart1.Commands[2].Enabled = false;
				chart1.Commands[4].Enabled = false;
				chart1.Commands[5].Enabled = false;
			}


			chart1.UserCommand += new SysaVo.ChartFX.CommandUIEventHandler(UserCommand_Clear_Labels);
			chart1.Highlight.Enabled = true;





		} // end buildTimeSeries

		/// <summary>
		/// Turns on the observation labels
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UserCommand_Observation(Object sender, SysaVo.ChartFX.CommandUIEventArgs e)
		{
			// The sender is cast to Chart, which throws for any other sender type.
			Chart chart1 = (Chart)sender;
			// Command 7 acts only for the newest instance. Each press attaches
			// MouseDown_Observation once more, so after two presses one click runs it twice.
			if (e.ID == 7 && (Instance == instance))
			{
				this.obsflag = true;
				chart1.MouseDown += new SysaVo.ChartFX.MouseEventHandlerX(MouseDown_Observation);

			}
		} // end UserCommand_Observation

		/// <summary>
		/// Add the observation identifier to the graph
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MouseDown_Observation(System.Object sender, MouseEventArgsX e)
		{
			Chart chart1 = (Chart)sender;
			int nSeries = e.Series;
			int nPoint = e.Point;


			// Only point hits count, and only while obsflag is set. After command 3 the handler
			// stays attached but does nothing.
			if (e.HitType == SysaVo.ChartFX.HitType.Point && obsflag)
			{
				// Labels are switched on for series 0 at the clicked index, whichever series was
				// hit.
				chart1.Point[0, nPoint].PointLabels = true;
				if (nPoint == 0)
				{
					// The label text is Observation at the clicked index, which for grouped data
					// is the point's position within its series.
					chart1.Point[nPoint].Tag = Observation[nPoint];
				}
				else
				{
					chart1.Point[nSeries, nPoint].Tag = (String)Observation[nPoint];
				}
				// The refresh makes the new label visible at once.
				chart1.PointLabelMask = "%L";
				// Must update Chart1

				chart1.Refresh();
			}

		} // end MouseDown_Observation

		/// <summary>
		/// Clears the point labels
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UserCommand_Clear_Labels(Object sender, SysaVo.ChartFX.CommandUIEventArgs e)
		{
			Chart chart1 = (Chart)sender;

			// Command 3 works only for the newest instance.
			if (e.ID == 3 && (Instance == instance)) // "Clear"
			{
				// Clearing obsflag first means later clicks stop adding labels, even though
				// MouseDown_Observation stays attached.
				this.obsflag = false;
				Clear_Labels(chart1);
			}
		} // end UserCommand_Clear_Labels

		/// <summary>
		/// Clears the labels of all points in the chart
		/// </summary>
		/// <param name="chart1">the Chart</param>
		private void Clear_Labels(Chart chart1)
		{
			// Walks every observation index and restores that index's tag from Observation. It
			// then turns labels off at that index for the default point and for series 0 and 1.
			int i;
			for (i = 0; i < Observation.Length; i++)
			{


				// The tag is reset to the observation label rather than emptied, so labels turned
				// on again show the same text.
				chart1.Point[i].Tag = Observation[i];
				chart1.Point[i].PointLabels = false;

				int j;
				for (j = 0; j < 2; j++)
				{
					// Only series 0 and 1 are switched off; other series keep their label setting.
					chart1.Point[j, i].PointLabels = false;
				}
				// The refresh runs inside the loop, once per observation.
				chart1.Refresh();
			}
		} // end Clear_Labels

		/// <summary>
		/// Widens a nearly empty Y range. Only when maximum − minimum is below 1e-6 are both ends
		/// moved out by 1e-6 and the precision recomputed; wider ranges leave the chart unchanged.
		/// For example, minimum = maximum = 3 gives 2.999999 to 3.000001 and range 2e-6, which the
		/// Y ladder maps to 8 decimals and a 0.25e-6 step.
		/// </summary>
		public void updateYaxisRange(Chart chart1, double minimum, double maximum)
		{
			double range = maximum - minimum;

			// We had problems on the "Quantile Plots" where the computed range was zero

			if (range < 0.000001)
			{
				minimum = minimum - 0.000001;
				maximum = maximum + 0.000001;
				range = maximum - minimum;

				ChangeYMin(chart1, minimum);
				ChangeYMax(chart1, maximum);

				changeYaxisPrecision(chart1, range);
			}
		} // end updateYaxisRange

		/// <summary>
		/// Stretches the current Y axis to include value, adding a margin of one twentieth of the
		/// distance to the opposite end. For example, with an axis from 0 to 10, value 12 gives a
		/// new maximum of 12 + 12/20 = 12.6, and value −2 gives a new minimum of −2 − 12/20 = −2.6.
		/// A value inside the limits changes nothing.
		/// </summary>
		public void updateYaxisRange(Chart chart1, double value)
		{
			bool change = false;
			double maximum = chart1.AxisY.Max;
			double minimum = chart1.AxisY.Min;


			if (value > maximum)
			{
				change = true;
				maximum = value + (value - minimum) / 20.0;
			}

			if (value < minimum)
			{
				change = true;
				minimum = value - (maximum - value) / 20.0;
			}

			double range = maximum - minimum;

			if (change == true)
			{
				ChangeYMin(chart1, minimum);
				ChangeYMax(chart1, maximum);

				changeYaxisPrecision(chart1, range);
			}
		} // updateYaxisRange

		/// <summary>
		/// Maps the X range to a label format, decimals, tick step and, below 200, an axis style,
		/// by walking ascending thresholds and taking the first band the range falls below. For
		/// example, range 10 gives one decimal, step 1 and ShowEnds, while range 1500 gives no
		/// decimals and step 200 with the style left as it was. Labels are scientific below 2.5e-8
		/// and from 20000 up. A NaN range fails every comparison and leaves the axis untouched.
		/// </summary>
		public void changeXaxisPrecision(Chart chart1, double range)
		{
			// Below 5e-10 the step is one fifth of the range itself; for example, 2e-10 gives a
			// step of 4e-11.
			if (range < 0.0000000005)
			{
				chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
				chart1.AxisX.LabelsFormat.Decimals = 14;
				chart1.AxisX.Step = range / 5.0;
				chart1.AxisX.Style = AxisStyle.Staggered;
			} // end if
			else
			{
				if (range < 0.0000000025)
				{
					chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
					chart1.AxisX.LabelsFormat.Decimals = 12;
					chart1.AxisX.Step = 0.25e-9;
					chart1.AxisX.Style = AxisStyle.Staggered;
				} // end if
				else
				{
					if (range < 0.000000005)
					{
						chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
						chart1.AxisX.LabelsFormat.Decimals = 11;
						chart1.AxisX.Step = 0.5e-9;
						chart1.AxisX.Style = AxisStyle.Staggered;
					} // end if
					else
					{
						if (range < 0.000000025)
						{
							chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
							chart1.AxisX.LabelsFormat.Decimals = 11;
							chart1.AxisX.Step = 2.5e-9;
							chart1.AxisX.Style = AxisStyle.Staggered;
						} // end if
						else
						{
							if (range < 0.00000005)
							{
								chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
								chart1.AxisX.LabelsFormat.Decimals = 10;
								chart1.AxisX.Step = 0.5e-8;
								chart1.AxisX.Style = AxisStyle.Staggered;
							} // end if
							else
							{
								if (range < 0.00000025)
								{
									chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
									chart1.AxisX.LabelsFormat.Decimals = 9;
									chart1.AxisX.Step = 0.25e-7;
									chart1.AxisX.Style = AxisStyle.Staggered;
								} // end if
								else
								{
									if (range < 0.0000005)
									{
										chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
										chart1.AxisX.LabelsFormat.Decimals = 9;
										chart1.AxisX.Step = 0.5e-7;
										chart1.AxisX.Style = AxisStyle.Staggered;
									} // end if
									else
									{
										if (range < 0.0000025)
										{
											chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
											chart1.AxisX.LabelsFormat.Decimals = 8;
											chart1.AxisX.Step = 0.25e-6;
											chart1.AxisX.Style = AxisStyle.Staggered;
										} // end if
										else
										{
											if (range < 0.000005)
											{
												chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
												chart1.AxisX.LabelsFormat.Decimals = 7;
												chart1.AxisX.Step = 0.5e-6;
												chart1.AxisX.Style = AxisStyle.Staggered;
											} // end if
											else
											{
												if (range < 0.000025)
												{
													chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
													chart1.AxisX.LabelsFormat.Decimals = 7;
													chart1.AxisX.Step = 0.25e-5;
													chart1.AxisX.Style = AxisStyle.Staggered;
												} // end if
												else
												{
													if (range < 0.00005)
													{
														chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
														chart1.AxisX.LabelsFormat.Decimals = 6;
														chart1.AxisX.Step = 0.5e-5;
														chart1.AxisX.Style = AxisStyle.ShowEnds;
													} // end if
													else
													{
														if (range < 0.00025)
														{
															chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
															chart1.AxisX.LabelsFormat.Decimals = 6;
															chart1.AxisX.Step = 0.25e-4;
															chart1.AxisX.Style = AxisStyle.ShowEnds;
														} // end if
														else
														{
															if (range < 0.0005)
															{
																chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																chart1.AxisX.LabelsFormat.Decimals = 5;
																chart1.AxisX.Step = 0.5e-4;
																chart1.AxisX.Style = AxisStyle.ShowEnds;
															} // end if
															else
															{
																if (range < 0.0025)
																{
																	chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																	chart1.AxisX.LabelsFormat.Decimals = 5;
																	chart1.AxisX.Step = 0.25e-3;
																	// This is the only band above 2.5e-5 that uses
																	// Staggered labels; its neighbours use ShowEnds.
																	chart1.AxisX.Style = AxisStyle.Staggered;
																} // end if
																else
																{
																	if (range < 0.005)
																	{
																		chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																		chart1.AxisX.LabelsFormat.Decimals = 5;
																		chart1.AxisX.Step = 0.5e-3;
																		chart1.AxisX.Style = AxisStyle.ShowEnds;
																	} // end if
																	else
																	{
																		if (range < 0.025)
																		{
																			chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																			chart1.AxisX.LabelsFormat.Decimals = 4;
																			chart1.AxisX.Step = 0.2e-2;
																			chart1.AxisX.Style = AxisStyle.ShowEnds;
																		} // end if
																		else
																		{
																			if (range < 0.05)
																			{
																				chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																				chart1.AxisX.LabelsFormat.Decimals = 4;
																				chart1.AxisX.Step = 0.5e-2;
																				chart1.AxisX.Style = AxisStyle.ShowEnds;
																			} // end if
																			else
																			{
																				if (range < 0.1)
																				{
																					chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																					chart1.AxisX.LabelsFormat.Decimals = 3;
																					chart1.AxisX.Step = 0.01;
																					chart1.AxisX.Style = AxisStyle.ShowEnds;
																				} // end if
																				else
																				{
																					if (range < 0.25)
																					{
																						chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																						chart1.AxisX.LabelsFormat.Decimals = 3;
																						chart1.AxisX.Step = 0.02;
																						chart1.AxisX.Style = AxisStyle.ShowEnds;
																					} // end if
																					else
																					{
																						if (range < 0.5)
																						{
																							chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																							chart1.AxisX.LabelsFormat.Decimals = 3;
																							chart1.AxisX.Step = 0.05;
																							chart1.AxisX.Style = AxisStyle.ShowEnds;
																						} // end if
																						else
																						{
																							if (range < 1.0)
																							{
																								chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																								chart1.AxisX.LabelsFormat.Decimals = 2;
																								chart1.AxisX.Step = 0.10;
																								chart1.AxisX.Style = AxisStyle.ShowEnds;
																							} // end if
																							else
																							{
																								if (range < 2.5)
																								{
																									chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																									chart1.AxisX.LabelsFormat.Decimals = 2;
																									chart1.AxisX.Step = 0.2;
																									chart1.AxisX.Style = AxisStyle.ShowEnds;
																								} // end if
																								else
																								{
																									if (range < 5.0)
																									{
																										chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																										chart1.AxisX.LabelsFormat.Decimals = 2;
																										chart1.AxisX.Step = 0.5;
																										chart1.AxisX.Style = AxisStyle.ShowEnds;
																									} // end if
																									else
																									{
																										if (range < 20.0)
																										{
																											chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																											chart1.AxisX.LabelsFormat.Decimals = 1;
																											chart1.AxisX.Step = 1.0;
																											chart1.AxisX.Style = AxisStyle.ShowEnds;
																										} // end if
																										else
																										{
																											if (range < 200.0)
																											{
																												chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																												chart1.AxisX.LabelsFormat.Decimals = 1;
																												chart1.AxisX.Step = 10.0;
																												chart1.AxisX.Style = AxisStyle.ShowEnds;
																											} // end if
																											else
																											{
																												// From 200 up, the style is no longer assigned, so
																												// the axis keeps whatever style it had.
																												if (range < 2000.0)
																												{
																													chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																													chart1.AxisX.LabelsFormat.Decimals = 0;
																													chart1.AxisX.Step = 200.0;
																												} // end if
																												else
																												{
																													if (range < 20000.0)
																													{
																														chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																														chart1.AxisX.LabelsFormat.Decimals = 0;
																														chart1.AxisX.Step = 1000.0;
																													} // end if
																													else
																													{
																														if (range < 100000.0)
																														{
																															chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
																															chart1.AxisX.LabelsFormat.Decimals = 0;
																															chart1.AxisX.Step = 10000.0;
																														} // end if
																														else
																														{
																															if (range < 200000.0)
																															{
																																chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
																																chart1.AxisX.LabelsFormat.Decimals = 0;
																																chart1.AxisX.Step = 20000.0;
																															} // end if
																															else
																															{
																																if (range < 500000.0)
																																{
																																	chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
																																	chart1.AxisX.LabelsFormat.Decimals = 0;
																																	chart1.AxisX.Step = 50000.0;
																																} // end if
																																else
																																{
																																	if (range < 800000.0)
																																	{
																																		chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
																																		chart1.AxisX.LabelsFormat.Decimals = 0;
																																		chart1.AxisX.Step = 80000.0;
																																	} // end if
																																	else
																																	{
																																		if (range < 1000000.0)
																																		{
																																			chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
																																			chart1.AxisX.LabelsFormat.Decimals = 0;
																																			chart1.AxisX.Step = 100000.0;
																																		} // end if
																																		else
																																		{
																																			// At 1e6 and above the step is one tenth of the
																																			// range; for example, 3e6 gives 3e5.
																																			if (range > 100000.0)
																																			{
																																				chart1.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
																																				chart1.AxisX.LabelsFormat.Decimals = 0;
																																				chart1.AxisX.Step = range / 10.0;
																																			} // end if
																																		} // end else

																																	} // end else
																																} // end else
																															} // end else
																														} // end else
																													} // end else
																												} // end else
																											} // end else
																										} // end else
																									} // end else
																								} // end else
																							} // end else
																						} // end else
																					} // end else
																				} // end else
																			} // end else
																		} // end else
																	} // end else
																} // end else
															} // end else
														} // end else
													} // end else
												} // end else
											} // end else
										} // end else
									} // end else
								} // end else
							} // end else
						} // end else
					} // end else
				} // end else
			} // end else



		} // end changeXaxisPrecision

		/// <summary>
		/// Y counterpart of changeXaxisPrecision. It uses the same ascending-threshold walk and
		/// sets format, decimals and step, but no per-axis style. It has an extra band below 5e-11,
		/// uses scientific labels only below 5e-9 and from 20000 up, and uses a step of 100 rather
		/// than 200 for ranges from 200 to 2000. For example, range 5 gives one decimal and step 1,
		/// and range 0.3 gives three decimals and step 0.05.
		/// </summary>
		public void changeYaxisPrecision(Chart chart1, double range)
		{
			if (range < 0.00000000005)
			{
				chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
				chart1.AxisY.LabelsFormat.Decimals = 15;
				chart1.AxisY.Step = range / 5.0;
				// Only this smallest band changes the chart-wide axes style, setting it to Math.
				chart1.AxesStyle = AxesStyle.Math;
			} // end if
			else
			{
				if (range < 0.0000000005)
				{
					chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
					chart1.AxisY.LabelsFormat.Decimals = 12;
					chart1.AxisY.Step = 0.5e-10;
				} // end if
				else
				{
					if (range < 0.0000000025)
					{
						chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
						chart1.AxisY.LabelsFormat.Decimals = 12;
						chart1.AxisY.Step = 2.5e-10;
					} // end if
					else
					{
						if (range < 0.000000005)
						{
							chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
							chart1.AxisY.LabelsFormat.Decimals = 11;
							chart1.AxisY.Step = 5e-10;
						} // end if
						else
						{
							if (range < 0.000000025)
							{
								chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
								chart1.AxisY.LabelsFormat.Decimals = 10;
								chart1.AxisY.Step = 5e-10;
							} // end if
							else
							{
								if (range < 0.00000005)
								{
									chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
									chart1.AxisY.LabelsFormat.Decimals = 10;
									chart1.AxisY.Step = 5e-9;
								} // end if
								else
								{
									if (range < 0.00000025)
									{
										chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
										chart1.AxisY.LabelsFormat.Decimals = 9;
										chart1.AxisY.Step = 0.25e-7;
									} // end if
									else
									{
										if (range < 0.0000005)
										{
											chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
											chart1.AxisY.LabelsFormat.Decimals = 9;
											chart1.AxisY.Step = 0.5e-7;
										} // end if
										else
										{
											if (range < 0.0000025)
											{
												chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
												chart1.AxisY.LabelsFormat.Decimals = 8;
												chart1.AxisY.Step = 0.25e-6;
											} // end if
											else
											{
												if (range < 0.000005)
												{
													chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
													chart1.AxisY.LabelsFormat.Decimals = 7;
													chart1.AxisY.Step = 0.5e-6;
												} // end if
												else
												{
													if (range < 0.000025)
													{
														chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
														chart1.AxisY.LabelsFormat.Decimals = 7;
														chart1.AxisY.Step = 0.25e-5;
													} // end if
													else
													{
														if (range < 0.00005)
														{
															chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
															chart1.AxisY.LabelsFormat.Decimals = 6;
															chart1.AxisY.Step = 0.5e-5;
														} // end if
														else
														{
															if (range < 0.00025)
															{
																chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																chart1.AxisY.LabelsFormat.Decimals = 6;
																chart1.AxisY.Step = 0.25e-4;
															} // end if
															else
															{
																if (range < 0.0005)
																{
																	chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																	chart1.AxisY.LabelsFormat.Decimals = 5;
																	chart1.AxisY.Step = 0.5e-4;
																} // end if
																else
																{
																	if (range < 0.0025)
																	{
																		chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																		chart1.AxisY.LabelsFormat.Decimals = 5;
																		chart1.AxisY.Step = 0.25e-3;
																	} // end if
																	else
																	{
																		if (range < 0.005)
																		{
																			chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																			chart1.AxisY.LabelsFormat.Decimals = 5;
																			chart1.AxisY.Step = 0.5e-3;
																		} // end if
																		else
																		{
																			if (range < 0.025)
																			{
																				chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																				chart1.AxisY.LabelsFormat.Decimals = 4;
																				chart1.AxisY.Step = 0.2e-2;
																			} // end if
																			else
																			{
																				if (range < 0.05)
																				{
																					chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																					chart1.AxisY.LabelsFormat.Decimals = 4;
																					chart1.AxisY.Step = 0.5e-2;
																				} // end if
																				else
																				{
																					if (range < 0.1)
																					{
																						chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																						chart1.AxisY.LabelsFormat.Decimals = 3;
																						chart1.AxisY.Step = 0.01;
																					} // end if
																					else
																					{
																						if (range < 0.25)
																						{
																							chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																							chart1.AxisY.LabelsFormat.Decimals = 3;
																							chart1.AxisY.Step = 0.02;
																						} // end if
																						else
																						{
																							if (range < 0.5)
																							{
																								chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																								chart1.AxisY.LabelsFormat.Decimals = 3;
																								chart1.AxisY.Step = 0.05;
																							} // end if
																							else
																							{
																								if (range < 1.0)
																								{
																									chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																									chart1.AxisY.LabelsFormat.Decimals = 2;
																									chart1.AxisY.Step = 0.1;
																								} // end if
																								else
																								{
																									if (range < 2.5)
																									{
																										chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																										chart1.AxisY.LabelsFormat.Decimals = 2;
																										chart1.AxisY.Step = 0.2;
																									} // end if
																									else
																									{
																										if (range < 5.0)
																										{
																											chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																											chart1.AxisY.LabelsFormat.Decimals = 2;
																											chart1.AxisY.Step = 0.5;
																										} // end if
																										else
																										{
																											if (range < 20.0)
																											{
																												chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																												chart1.AxisY.LabelsFormat.Decimals = 1;
																												chart1.AxisY.Step = 1.0;
																											} // end if
																											else
																											{
																												if (range < 200.0)
																												{
																													chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																													chart1.AxisY.LabelsFormat.Decimals = 1;
																													chart1.AxisY.Step = 10.0;
																												} // end if
																												else
																												{
																													if (range < 2000.0)
																													{
																														chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																														chart1.AxisY.LabelsFormat.Decimals = 0;
																														chart1.AxisY.Step = 100.0;
																													} // end if
																													else
																													{
																														if (range < 20000.0)
																														{
																															chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Normal;
																															chart1.AxisY.LabelsFormat.Decimals = 0;
																															chart1.AxisY.Step = 1000.0;
																														} // end if
																														else
																														{
																															if (range < 100000.0)
																															{
																																chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
																																chart1.AxisY.LabelsFormat.Decimals = 0;
																																chart1.AxisY.Step = 10000.0;
																															} // end if
																															else
																															{
																																if (range < 200000.0)
																																{
																																	chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
																																	chart1.AxisY.LabelsFormat.Decimals = 0;
																																	chart1.AxisY.Step = 20000.0;
																																} // end if
																																else
																																{
																																	if (range < 500000.0)
																																	{
																																		chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
																																		chart1.AxisY.LabelsFormat.Decimals = 0;
																																		chart1.AxisY.Step = 50000.0;
																																	} // end if
																																	else
																																	{
																																		if (range < 800000.0)
																																		{
																																			chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
																																			chart1.AxisY.LabelsFormat.Decimals = 0;
																																			chart1.AxisY.Step = 80000.0;
																																		} // end if
																																		else
																																		{
																																			if (range < 1000000.0)
																																			{
																																				chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
																																				chart1.AxisY.LabelsFormat.Decimals = 0;
																																				chart1.AxisY.Step = 100000.0;
																																			} // end if
																																			else
																																			{
																																				if (range > 100000.0)
																																				{
																																					chart1.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Scientific;
																																					chart1.AxisY.LabelsFormat.Decimals = 0;
																																					chart1.AxisY.Step = range / 10.0;
																																				} // end if
																																			} // end else
																																		} // end else
																																	} // end else
																																} // end else
																															} // end else
																														} // end else
																													} // end else

																												} // end else
																											} // end else
																										} // end else
																									} // end else
																								} // end else
																							} // end else
																						} // end else
																					} // end else
																				} // end else
																			} // end else
																		} // end else
																	} // end else

																} // end else
															} // end else
														} // end else
													} // end else
												} // end else
											} // end else
										} // end else
									} // end else
								} // end else

							} // end else
						} // end else
					} // end else
				} // end else
			} // end else

		} // end changeYaxisPrecision


		/// <summary>
		/// Assigning BreakZero and then toggling the same flag off with XOR has the net effect of
		/// clearing the style flags on both axes.
		/// </summary>
		private static void RemoveZeroGridline(Chart chart1)
		{
			chart1.AxisX.Style = AxisStyle.BreakZero;
			chart1.AxisY.Style = AxisStyle.BreakZero;
			chart1.AxisX.Style ^= AxisStyle.BreakZero;
			chart1.AxisY.Style ^= AxisStyle.BreakZero;



		} //end RemoveZeroGridline

		private static void ChangeYMin(Chart chart1, double minimum)
		{
			chart1.AxisY.Min = minimum;
		} // end Set_YMin


		private static void ChangeYMax(Chart chart1, double maximum)
		{
			chart1.AxisY.Max = maximum;
		} // end Set_Y_Max

		private static void ChangeXMax(Chart chart1, double maximum)
		{
			chart1.AxisX.Max = maximum;
		} // end Set_X_Max



		private static void ChangeXMin(Chart chart1, double minimum)
		{
			chart1.AxisX.Min = minimum;
		} // end Set_X_Min



		/// <summary>
		/// Must be called before draw_Trend_Line, which dereferences graph.
		/// </summary>
		public void set_Graph(Graph current_graph)
		{
			graph = current_graph;
		} // end set_Graph



		/// <summary>
		/// Problem findng ranges on computed non-constant but small ranges
		/// </summary>
		/// <param name="range"></param>
		/// <returns></returns>
		private static double Fudge_Range(double range)
		{
			// Any range below 5e-11 is replaced by 5. That includes zero and the negative
			// difference left when no point was plotted. For example, a constant series then gets
			// Y padding of 5/5 = 1. NaN fails the comparison and is returned unchanged.
			if (range < 0.00000000005)
			{
				return 5.0;
			}
			else
				return range;

		} // end Fudge_Range

		private void Show_Ends(Chart chart1)
		{
			// The flag is ORed in, so the other Y style bits are kept.
			chart1.AxisY.Style |= AxisStyle.ShowEnds;
		} // end Show_Ends

		/// <summary>
		/// Sets all four limits directly, without padding and without recomputing label precision.
		/// </summary>
		public void set_Size(Chart chart1, double minX, double minY,
			double maxX, double maxY)
		{
			chart1.AxisX.Min = minX;
			chart1.AxisY.Min = minY;
			chart1.AxisX.Max = maxX;
			chart1.AxisY.Max = maxY;

		} // end set_Size

		public void draw_Trend_Line(Chart chart1,
			double Slope, double Intercept, System.Drawing.Drawing2D.DashStyle dashStyle,
			Color color, String Label)
		{
			// The limits are read from the chart stored by set_Graph, not from the chart1
			// argument, and the line is drawn on that same stored chart.
			double minX = graph.Chart1.AxisX.Min; ;
			double maxX = graph.Chart1.AxisX.Max;
			double minY = graph.Chart1.AxisY.Min;
			double maxY = graph.Chart1.AxisY.Max;
			double X1;
			double X2;
			double Y1;
			double Y2;
			// These are the X values saved by the last build; for the single-series form they are
			// the generated Start_Value-based positions.
			double[] x = (double[])objEventData[0];
			double[] vector = (double[])ScoutLib.MatVec.get_Cleaned_Vector(x);

			// When Fit_Regression_Line returns true, its endpoints are overwritten by those from
			// Fit_Line_To_Data before drawing; when it returns false, nothing is drawn.
			if (ScoutLib.REG.Fit_Regression_Line(minX, maxX, minY, maxY, Slope, Intercept,
				out X1, out X2, out Y1, out Y2))
			{
				ScoutLib.GraphLib.Fit_Line_To_Data(vector.Length, minX, maxX, minY, maxY, Slope, Intercept, vector,
					out X1, out X2, out Y1, out Y2);
				draw_Line(graph.Chart1, X1, Y1, X2, Y2, Label, dashStyle, color);
			}

		} // end draw_Trend_Line

		public void draw_Line(Chart chart1, double X1, double Y1, double X2, double Y2,
			string label, System.Drawing.Drawing2D.DashStyle style, Color color)
		{
			chart1.Refresh();

			// The new line becomes series numSeries, one past the current last series; the buffers
			// are reopened with one more series and the current point count.
			int numSeries = chart1.NSeries;
			chart1.OpenData(COD.Values | COD.AllocHidden, numSeries + 1, chart1.NValues);
			chart1.OpenData(COD.XValues | COD.AllocHidden, numSeries + 1, chart1.NValues);

			chart1.Series[numSeries].Gallery = Gallery.Lines;
			chart1.Series[numSeries].LineStyle = style;
			chart1.Series[numSeries].LineWidth = 2;
			chart1.Series[numSeries].Color = color;
			chart1.Series[numSeries].MarkerShape = MarkerShape.None;
			chart1.Series[numSeries].PointLabels = false;

			// Only indices 0 and 1 of the new series get values, giving a single segment from (X1,
			// Y1) to (X2, Y2).
			chart1.Value[numSeries, 0] = Y1;
			chart1.Value[numSeries, 1] = Y2;
			chart1.XValue[numSeries, 0] = X1;
			chart1.XValue[numSeries, 1] = X2;

			// Empty tags keep the "%L" mask from showing text at the segment's ends.
			chart1.Point[numSeries, 0].Tag = "";
			chart1.Point[numSeries, 1].Tag = "";

			chart1.PointLabelMask = "%L";
			chart1.CloseData(COD.XValues);
			chart1.CloseData(COD.Values);
			// For a non-empty label the segment midpoint is passed on; for example, (0, 1) to (4,
			// 5) gives (2, 3). flag then flips, so successive labelled lines alternate the value
			// passed to put_Label. An empty label leaves flag alone.
			if (label != "" && flag == true)
			{
				put_Label(chart1, (X2 + X1) / 2.0, (Y2 + Y1) / 2.0, label, flag, color);
				flag = false;
			}
			else
				if (label != "" && flag == false)
			{
				put_Label(chart1, (X2 + X1) / 2.0, (Y2 + Y1) / 2.0, label, flag, color);
				flag = true;
			}

		} // end draw_Line

		private void put_Label(Chart chart1, double dX, double dY, string line_label,
			bool flag, Color color)
		{

		}

		public void Display_User_Legend_Box(Chart chart1, int K, string[] grp_items)
		{
			// Turns off the standard legend box
			int p = 0;
			// Fills user legend items from index 0, each taking its label from grp_items and its
			// colour and marker from the series with the same index. The box is docked at the
			// bottom centre with near alignment. For example, K = 3 fills items 0, 1 and 2. At
			// most nine items are written, and grp_items and the series must cover every index
			// that is written.
			chart1.SerLegBox = false;
			chart1.UserLegendBox = true;
			chart1.UserLegendBoxObj.ToolBorder = ToolBorder.Single;
			chart1.UserLegendBoxObj.Docked = SysaVo.ChartFX.Docked.Bottom | SysaVo.ChartFX.Docked.Center;
			chart1.UserLegendBoxObj.Alignment = ToolAlignment.Near;

			UserLegendBoxItem legend_Item_1 = chart1.UserLegendBoxObj.Item[p];
			legend_Item_1.Label = grp_items[p];
			legend_Item_1.Color = chart1.Series[p].Color;
			legend_Item_1.MarkerShape = chart1.Series[p].MarkerShape;
			legend_Item_1.BorderEffect = BorderEffect.None;
			legend_Item_1.BorderColor = Color.Black;

			p++;
			// The check runs after each item, so filling stops after exactly K items when K is 1
			// to 8. With K of 0 or less, p never equals K, so all nine items are written.
			if (p == K) return;

			UserLegendBoxItem legend_Item_2 = chart1.UserLegendBoxObj.Item[p];
			legend_Item_2.Label = grp_items[p];
			legend_Item_2.Color = chart1.Series[p].Color;
			legend_Item_2.MarkerShape = chart1.Series[p].MarkerShape;
			legend_Item_2.BorderEffect = BorderEffect.None;
			legend_Item_2.BorderColor = Color.Black;

			p++;
			if (p == K) return;

			UserLegendBoxItem legend_Item_3 = chart1.UserLegendBoxObj.Item[p];
			legend_Item_3.Label = grp_items[p];
			legend_Item_3.Color = chart1.Series[p].Color;
			legend_Item_3.MarkerShape = chart1.Series[p].MarkerShape;
			legend_Item_3.BorderEffect = BorderEffect.None;
			legend_Item_3.BorderColor = Color.Black;

			p++;
			if (p == K) return;

			UserLegendBoxItem legend_Item_4 = chart1.UserLegendBoxObj.Item[p];
			legend_Item_4.Label = grp_items[p];
			legend_Item_4.Color = chart1.Series[p].Color;
			legend_Item_4.MarkerShape = chart1.Series[p].MarkerShape;
			legend_Item_4.BorderEffect = BorderEffect.None;
			legend_Item_4.BorderColor = Color.Black;

			p++;
			if (p == K) return;

			UserLegendBoxItem legend_Item_5 = chart1.UserLegendBoxObj.Item[p];
			legend_Item_5.Label = grp_items[p];
			legend_Item_5.Color = chart1.Series[p].Color;
			legend_Item_5.MarkerShape = chart1.Series[p].MarkerShape;
			legend_Item_5.BorderEffect = BorderEffect.None;
			legend_Item_5.BorderColor = Color.Black;

			p++;
			if (p == K) return;

			UserLegendBoxItem legend_Item_6 = chart1.UserLegendBoxObj.Item[p];
			legend_Item_6.Label = grp_items[p];
			legend_Item_6.Color = chart1.Series[p].Color;
			legend_Item_6.MarkerShape = chart1.Series[p].MarkerShape;
			legend_Item_6.BorderEffect = BorderEffect.None;
			legend_Item_6.BorderColor = Color.Black;

			p++;
			if (p == K) return;

			UserLegendBoxItem legend_Item_7 = chart1.UserLegendBoxObj.Item[p];
			legend_Item_7.Label = grp_items[p];
			legend_Item_7.Color = chart1.Series[p].Color;
			legend_Item_7.MarkerShape = chart1.Series[p].MarkerShape;
			legend_Item_7.BorderEffect = BorderEffect.None;
			legend_Item_7.BorderColor = Color.Black;

			p++;
			if (p == K) return;

			UserLegendBoxItem legend_Item_8 = chart1.UserLegendBoxObj.Item[p];
			legend_Item_8.Label = grp_items[p];
			legend_Item_8.Color = chart1.Series[p].Color;
			legend_Item_8.MarkerShape = chart1.Series[p].MarkerShape;
			legend_Item_8.BorderEffect = BorderEffect.None;
			legend_Item_8.BorderColor = Color.Black;

			p++;
			if (p == K) return;

			UserLegendBoxItem legend_Item_9 = chart1.UserLegendBoxObj.Item[p];
			legend_Item_9.Label = grp_items[p];
			legend_Item_9.Color = chart1.Series[p].Color;
			legend_Item_9.MarkerShape = chart1.Series[p].MarkerShape;
			legend_Item_9.BorderEffect = BorderEffect.None;
			legend_Item_9.BorderColor = Color.Black;

		} // end Display_User_Legend_Box

	} // end TimeSeries class
} // end namespace
