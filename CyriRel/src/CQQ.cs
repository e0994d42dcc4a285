/*
 * Builds a ChartFX plot of one Y data array against one X data array, either as a scatter gallery
 * or as the Statistics regression gallery, and provides helpers that later add lines, curves,
 * constant lines and extra point series to the same chart. The constructor calls setChart first to
 * configure the chart and its statistics legend, then BuildSingleQQ_Plot to fill series 0, set
 * axis limits and precision, and subscribe the tool-strip command handlers. Those command handlers
 * set shared mode flags and attach mouse handlers, which read the flags and the stored observation
 * and group arrays to label clicked points. The line, curve and point helpers append a new series
 * at the current NSeries, and the vertical and horizontal line methods reuse constant lines.
 * Several of them share the flag2 toggle and the LineNumb counter across calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Statistical.WinForms;
using ScoutLib;

namespace CyriRel
{
    /// <summary>
    /// Subclass of CGraphics; its base constructor is passed the chart, title, axis labels,
    /// variable names, both data arrays and the black-and-white flag before this class adds its own
    /// setup. Instances keep copies of the input arrays so that later mouse clicks can label
    /// points.
    /// </summary>
    public class CQQ : CGraphics
    {
        /// <summary>
        /// Point-labelling modes. Each mode command sets exactly one of grpFlag, obsFlag and
        /// valFlag to true, and the clear command sets all three to false. Each mouse handler acts
        /// only while its own flag is set.
        /// </summary>
        private bool grpFlag = false;
        private bool obsFlag = false;
        private bool valFlag = false;
        /// <summary>
        /// Toggle shared by draw_Line, draw_Vertical_line and both horizontal-line methods. It
        /// starts true, its current value goes along with each label, and it flips on labeled
        /// calls.
        /// </summary>
        private bool flag2 = true;
        /// <summary>
        /// Copy of the Y data. It is filled only when the Y array is as long as the X array;
        /// otherwise it stays null.
        /// </summary>
        private double[] values = null;
        private string[] GroupData = null;
        /// <summary>
        /// Field copies of the constructor's object arrays, assigned in BuildSingleQQ_Plot;
        /// objDxyData stays null when no detect data was given.
        /// </summary>
        private object[] objXData = null;
        private object[] objYData = null;
        private object[] objDxyData = null;
        private string[] Grp_Items = null;
        /// <summary>
        /// Strings that MouseDown_Observation uses as point tags. Its length bounds the loop in
        /// Clear_Labels.
        /// </summary>
        private string[] Observation = null;
        private Graph graph = null;
        private int MaxCount = 0;
        /// <summary>
        /// Zero-based index of the next constant line that draw_Horizontal_line uses. It advances
        /// by one per call and is not reset anywhere in this class.
        /// </summary>
        private int LineNumb = 0;
        /// <summary>
        /// One integer per point: it comes from GraphLib.get_Group_Integer_Vector when group data
        /// is given, and otherwise every entry is zero.
        /// </summary>
        private int[] grpVector = null;

        /// <summary>
        /// This plots a pair of objects on the root, obj1p1 on X axis and obj1p2
        /// on the Y axis.
        /// The routine uses a scatter plot to show the points.  Data points that
        /// have zero for the detect data, are shown in a smaller marker
        /// and a different color.
        /// </summary>
        /// <param name="title">The title</param>
        /// <param name="xLabel">The label for the X axis</param>
        /// <param name="yLabel">The label for the Y axis</param>
        /// <param name="varNames">the label names</param>
        /// <param name="objYData">The object containing obj1p2</param>
        /// <param name="objXData">The object containing obj1p1</param>
        /// <param name="detectData">The detect object that is to be plotted one to one for each point
        /// in plot 1. This may be null.</param>
        /// <param name="bw_flag">Set to true for a black and white plot</param>
        /// <param name="slopeline_flag">Set to true to show a regression line.</param>
        public CQQ(
            SysaVo.ChartFX.Chart chart1,
            String title,
            String xLabel,
            String yLabel,
            String[] varNames,
            String[] ObsStr,
            String[] GroupData,
            BlockC.AnalysisStudy[] Legend,
            object[] objYData,
            object[] objXData,
            object[] detectData,
            String[] Display_Values,
            bool bw_flag,
            bool slopeline_flag)
            : base(chart1, title, xLabel, yLabel, varNames, objYData, objXData, bw_flag)
        {
            // Chart-wide settings (gallery, marker size, legend studies) are applied first.
            // BuildSingleQQ_Plot then writes per-point marker sizes, tags and axis limits on top
            // of them.
            setChart(
              chart1,
              slopeline_flag,
              Legend);

            // Only element 0 of objYData, objXData and detectData is plotted, as series 0;
            // detectData, ObsStr and GroupData may each be null.
            BuildSingleQQ_Plot(
              chart1,
              objYData,
              objXData,
              detectData,
              varNames,
              ObsStr,
              GroupData,
              Display_Values);
        }


        /// <summary>
        /// Attaches a new Statistics object to the chart, picks the regression or scatter gallery,
        /// hides the series legend, and loads any legend studies into the statistics legend box.
        /// </summary>
        private void setChart(
          SysaVo.ChartFX.Chart chart1,
          bool slopeline_flag,
          BlockC.AnalysisStudy[] Legend)
        {
            // Add slope line
            Statistics statistics1 = new Statistics();
            // Studies are cleared before the Statistics object is tied to the chart, and LoadAS
            // clears them again before adding its own.
            statistics1.Studies.Clear();
            statistics1.Chart = chart1;
            chart1.MarkerSize = 2;
            chart1.Highlight.Enabled = true;

            if (slopeline_flag)
            {
                // With a slope line requested, the gallery comes from statistics1, which was tied
                // to this chart just above. A line width of 1 is set only in this branch.
                chart1.GalleryObj = statistics1.Gallery.Regression;
                chart1.LineWidth = 1;
            }
            else
            {
                chart1.GalleryObj = Gallery.Scatter;
            }

            // The series legend is cleared while its box is switched on, and the box is then
            // hidden, so no series legend is displayed.
            chart1.SerLegBox = true;
            chart1.SerLeg.Clear();

            chart1.SerLegBox = false;
            chart1.AllowEdit = true;  // this allows users to append labels

            // -- Add legend data
            if (Legend != null)
            {
                // LoadAS runs only for a non-null Legend array, and null entries inside the array
                // are skipped there. The box colour is set after the studies have been loaded.
                LoadAS(statistics1, Legend);
                statistics1.LegendBox = true;
                statistics1.LegendBoxObj.BackColor = System.Drawing.Color.Wheat;
            }
        } // end setChart


        #region LoadAS Method

        /// <summary>
        /// Called to load supplied data in the 'sampleData' to the 'AnalysisStudies' 
        /// studies within the plot.
        /// </summary>
        /// <param name="statistics1">The current Statistics object</param>
        private void LoadAS(Statistics statistics1, BlockC.AnalysisStudy[] analysisStudyArray)
        {
            statistics1.Studies.Clear();
            // purge array of nulls

            int ArraySize = 0;

            // Two passes compact the array. The first counts the non-null entries so that SubArray
            // can be sized exactly, and the second copies them in order. For example, [A, null, B]
            // gives ArraySize 2 and SubArray [A, B]. An empty or all-null input gives an empty
            // SubArray and adds no studies.
            for (int i = 0; i < analysisStudyArray.Length; ++i)
            {
                if (analysisStudyArray[i] != null)
                {
                    ++ArraySize;
                }
            }

            BlockC.AnalysisStudy[] SubArray = new BlockC.AnalysisStudy[ArraySize];

            // The counter is reset and reused as the write position into SubArray.
            ArraySize = 0;
            for (int i = 0; i < analysisStudyArray.Length; i++)
            {
                if (analysisStudyArray[i] != null)
                {
                    SubArray[ArraySize] = analysisStudyArray[i];
                    ++ArraySize;
                }
            }


            foreach (BlockC.AnalysisStudy study in SubArray)
            {
                // Each item is compared with four type values in separate if tests. An item whose
                // type matches none of them adds nothing.
                foreach (BlockC.AnalysisStudy.ITEMS item in study.list)
                {
                    if (item.type == BlockC.AnalysisStudy.Type.NAME)
                    {
                        // A NAME item becomes a custom study that carries only its text.
                        StudyCustom statname = new StudyCustom(1, item.text);
                        statistics1.Studies.Add(statname);
                    }

                    if (item.type == BlockC.AnalysisStudy.Type.NAME_VALUE)
                    {
                        // A NAME_VALUE item shows its text together with its double value at 4
                        // decimals.
                        Study pop = new Study(StudyType.Text, 0);
                        pop.Text = item.text;
                        pop.Value = item.dataValue;
                        pop.Decimals = 4;
                        statistics1.Studies.Add(pop);
                    }

                    if (item.type == BlockC.AnalysisStudy.Type.MESSAGE)
                    {
                        // A MESSAGE item carries text only, with no value set.
                        Study st = new Study(StudyType.Text, 0);
                        st.Text = item.text;
                        statistics1.Studies.Add(st);
                    }

                    if (item.type == BlockC.AnalysisStudy.Type.NAME_INT)
                    {
                        // A NAME_INT item converts its integer to double and shows it with 0
                        // decimals, so 12 appears as 12.
                        Study pop = new Study(StudyType.Text, 0);
                        pop.Text = item.text;
                        pop.Value = (double)item.intValue;
                        pop.Decimals = 0;
                        statistics1.Studies.Add(pop);
                    }

                } // end foreach ITEMS
            }  // end foreach asAnalysisStudy

        } // end LoadAS

        #endregion LoadAS Method

        /// <summary>
        /// This routine assumes that two objects are present in objYdata and objXdata
        /// and point detect data exists in objDxyData.  It is called from the constructor.
        /// </summary>
        /// <param name="chart1"></param>
        /// <param name="objYData"></param>
        /// <param name="objXData"></param>
        /// <param name="objDxyData"></param>
        /// <param name="varNames"></param>
        /// <param name="Observations"></param>
        /// <param name="GroupDataVector"></param>
        private void BuildSingleQQ_Plot(
            SysaVo.ChartFX.Chart chart1,
            object[] objYData,
            object[] objXData,
            object[] objDxyData,
            string[] varNames,
            string[] Observations,
            string[] GroupDataVector,
            string[] DisplayValue)
        {

            // The minima start at Double.MaxValue and the maxima at Double.MinValue, the most
            // negative double. The first finite value below 1e31 therefore replaces each of them.
            double min = Double.MaxValue; //xminimum
            double miny = Double.MaxValue;   //yminimum

            double max = Double.MinValue;   //xmaximum
            double maxy = Double.MinValue;   //ymaximum

            // Only element 0 of each object array is read. If that element is not a double[], the
            // cast throws InvalidCastException; if it is null, reading Length below throws.
            double[] xValue = (double[])objXData[0];
            double[] yValue = (double[])objYData[0];
            double[] detectValue = null;
            // Base marker size for every point. Points whose detect value is 0 get one less.
            short markerSize = 2;
            // Size of the x array
            int numberOfCasesX = xValue.Length;
            // numberOfCasesX drives the plotting loop and every size check. The Y length is used
            // only in the first comparison and in its own PadArray call.
            int numberOfCases = yValue.Length;
            int numberOf_detectValue = 0;
            int numberOf_ObservationValue = 0;
            int numberOf_GroupDataValue = 0;

            // array_mismatch_error starts true when the X and Y lengths differ. The detect,
            // observation and group checks below can set it but never clear it. When it ends true,
            // no points are written, but the axis and handler setup still runs.
            bool array_mismatch_error = numberOfCasesX != numberOfCases;

            // Only the outer object arrays are copied; the inner double arrays are the same
            // objects the caller passed, because arrays are reference types.
            this.objXData = new object[objXData.Length];
            for (int k = 0; k < objXData.Length; k++)
            {
                this.objXData[k] = objXData[k];
            }

            this.objYData = new object[objYData.Length];
            for (int k = 0; k < objYData.Length; k++)
            {
                this.objYData[k] = objYData[k];
            }


            //Set detect data
            if (objDxyData != null)
            {
                this.objDxyData = new object[objDxyData.Length];
                for (int k = 0; k < objDxyData.Length; k++)
                {
                    this.objDxyData[k] = objDxyData[k];
                }

                // Detect values are read from element 0 of the detect data and must match the X
                // length. A value of exactly 0 changes that point's marker further down.
                detectValue = (double[])objDxyData[0];
                numberOf_detectValue = detectValue.Length;
                // All 3 data sets must be the same size
                if (numberOfCasesX != numberOf_detectValue)
                {
                    array_mismatch_error = true;
                }
            }

            // Observation strings, when given, are copied into the Observation field that
            // MouseDown_Observation and Clear_Labels read. Their count must equal the X length.
            if (Observations != null)
            {
                numberOf_ObservationValue = Observations.Length;
                Observation = new string[numberOf_ObservationValue];

                for (int k = 0; k < numberOf_ObservationValue; k++)
                {
                    Observation[k] = Observations[k];
                }
                // All 3 data sets must be the same size
                if (numberOf_ObservationValue != numberOfCasesX)
                {
                    array_mismatch_error = true;
                }
            }
            else
            {
                // Without observation strings the field is still allocated at the X length, so
                // Clear_Labels has a length to walk.
                Observation = new string[numberOfCasesX];
                for (int k = 0; k < numberOf_ObservationValue; k++)
                {
                    Observation[k] = (k + 1).ToString();
                }
            }



            // Group strings are kept three ways: the result of GraphLib.get_Group_Items in
            // Grp_Items, a copy in GroupData for MouseDown_Group, and the integer vector in
            // grpVector. Their count must equal the X length.
            if (GroupDataVector != null)
            {
                Grp_Items = GraphLib.get_Group_Items(GroupDataVector);
                int numGrpPairs = Grp_Items.Length;

                numberOf_GroupDataValue = GroupDataVector.Length;
                // A non-null GroupData also decides, further down, whether the group command
                // handler is attached or the command at index 1 is disabled.
                GroupData = new string[GroupDataVector.Length];
                for (int i = 0; i < GroupDataVector.Length; i++)
                {
                    GroupData[i] = GroupDataVector[i];
                }

                grpVector = GraphLib.get_Group_Integer_Vector(numberOf_GroupDataValue, GroupDataVector);



                // All 3 data sets must be the same size
                if (numberOf_GroupDataValue != numberOfCasesX)
                {
                    array_mismatch_error = true;
                }
            }

            else
            {
                // No group data: grpVector still gets one entry per X value, each 0.
                grpVector = new int[numberOfCasesX];
                for (int k = 0; k < numberOfCasesX; ++k)
                    grpVector[k] = 0;
            }


            // Get the values for the hypotheses tests
            if (yValue != null && yValue.Length == numberOfCasesX)
            {
                // The copy is made only when Y is exactly as long as X; a longer or shorter Y
                // leaves values null.
                values = new double[numberOfCasesX];
                for (int i = 0; i < numberOfCasesX; ++i)
                {
                    values[i] = yValue[i];
                }
            }

            // Pad the arrays with values that will not disturb the plot
            PadArray((double[])this.objXData[0], out xValue, numberOfCasesX, Double.NaN);
            // This call and the X call before it each pass the array's own length. PadArray
            // therefore returns the same array unchanged and replaces no 1e+31 entries; such
            // entries are caught by the >= 1e+31 tests in the loop below.
            PadArray((double[])this.objYData[0], out yValue, numberOfCases, 1e108);
            MaxCount = numberOfCasesX;
            // Point data is written between these OpenData calls and the matching CloseData calls
            // after the loop. XValues is opened as well as Values because each point has its own X
            // coordinate.
            chart1.OpenData(COD.Values, 0, -1);
            chart1.OpenData(COD.XValues, 0, -1);

            // Worked trace: with yValue [2, NaN, 5, 1e40] and xValue [1, 2, 3, 4], the chart
            // receives Y values 2, 1e+108, 5, 1e+108. The bounds come out as miny 2, maxy 5, min 1
            // and max 4, because NaN and values of 1e31 or more never reach the min/max tests.
            if (!array_mismatch_error)
            {
                for (int i = 0; i < numberOfCasesX; i++)
                {
                    // set missing or very large y-coordinates to 1e108
                    if (double.IsNaN(yValue[i]) || yValue[i] >= 1.0e+31)
                    {
                        chart1.Value[0, i] = 1.0e+108;
                    }
                    else
                    {
                        chart1.Value[0, i] = yValue[i];
                    }
                    // set missing or very large x-coordinates to 1e108
                    if (double.IsNaN(xValue[i]) || xValue[i] >= 1.0e+31)
                    {
                        chart1.XValue[0, i] = 1.0e+108;
                    }
                    else
                    {
                        chart1.XValue[0, i] = (double)xValue[i];
                    }

                    // Determine the miny and maxy from the y values
                    if (yValue[i] < 1e31)
                    {
                        // NaN already fails the outer test, because any comparison involving NaN
                        // is false.
                        if (!double.IsNaN(yValue[i]) && yValue[i] < miny)
                        {
                            miny = yValue[i];
                        }

                        if (!double.IsNaN(yValue[i]) && yValue[i] > maxy)
                        {
                            maxy = yValue[i];
                        }
                    }

                    // Determine the min and max from the x values
                    if (xValue[i] < 1e31)
                    {
                        if (!double.IsNaN(xValue[i]) && xValue[i] < min)
                        {
                            min = xValue[i];
                        }

                        if (!double.IsNaN(xValue[i]) && xValue[i] > max)
                        {
                            max = xValue[i];
                        }
                    }

                    // Set point tag rendering as either well detected or non-detected
                    int index = 0;
                    // Marker settings go to series 0, since index is always 0. A detect value of
                    // exactly 0 gives marker size 1 in red; any other value, or no detect data at
                    // all, gives size 2 in the series colour. detectValue has at least
                    // numberOfCasesX entries here, because any length mismatch skips the whole
                    // loop.
                    if (objDxyData != null)
                    {
                        if (detectValue[i] == 0)
                        {
                            chart1.Point[index, i].MarkerSize = (short)(markerSize - 1);
                            chart1.Point[index, i].Color = System.Drawing.Color.Red;
                        }
                        else
                        {
                            chart1.Point[index, i].MarkerSize = markerSize;
                        }
                    }
                    else
                    {
                        chart1.Point[index, i].MarkerSize = markerSize;
                    }


                    // Add Observation to the plot if they are present
                    // Show  the group data vector if Observations are missing.
                    if (Observations != null)
                    {
                        // Observation strings take priority as point tags, and group strings are
                        // used only when there are no observations. PointLabelMask "%L" is set
                        // together with the tags, the same pairing MouseDown_Observation uses.
                        chart1.Point[0, i].Tag = Observations[i];
                        chart1.PointLabelMask = "%L";

                    }
                    else if (GroupDataVector != null)
                    {
                        chart1.Point[0, i].Tag = GroupDataVector[i];
                        chart1.PointLabelMask = "%L";

                    }

                    // null out the points for the 2nd object since all points must be the same
                    // that is there cannot be two kinds of pointType_Name or COD.Points
                    chart1.Value[1, i] = 1.0e+108;
                    chart1.Value[2, i] = 1.0e+108;
                    chart1.XValue[1, i] = 1.0e+108;
                    chart1.XValue[2, i] = 1.0e+108;
                }
            }

            // Values and XValues are closed before the axis settings below are made.
            chart1.CloseData(COD.Values);
            chart1.CloseData(COD.XValues);

            chart1.ShowTips = true;

            // RemoveZeroGridline runs before the limits are set; it replaces each axis Style, as
            // described there.
            RemoveZeroGridline(chart1);

            // Extend the axes beyond the data so that the graphic elements can be seen
            ChangeXMax(chart1, max + ((max - min) / 5.0));
            // The padding is uneven: X gets a fifth of its span above and a tenth below, while Y
            // gets a fifth on both sides. For x in [0, 10] the X axis runs from -1 to 12, and for
            // y in [0, 10] the Y axis runs from -2 to 12.
            ChangeXMin(chart1, min - (max - min) / 10.0);
            ChangeYMax(chart1, maxy + (maxy - miny) / 5.0);
            ChangeYMin(chart1, miny - (maxy - miny) / 5.0);

            // Precision is chosen from the unpadded data spans, not from the padded axes. A span
            // of 10 picks step 1 with one decimal on both axes.
            changeXaxisPrecision(chart1, Math.Abs(max - min));
            changeYaxisPrecision(chart1, Math.Abs(maxy - miny));

            // Set up the event handlers for the GUI  
            if (Observations != null)
            {
                // Every command handler is attached to the single UserCommand event, so each one
                // receives every command and filters by e.ID (1 group, 2 clear labels, 3 value, 4
                // observation). The observation handler is attached only when observation strings
                // exist; otherwise the command at index 4 is disabled.
                chart1.UserCommand += new
                  SysaVo.ChartFX.CommandUIEventHandler(UserCommand_Observation);
            }
            else
            {
                chart1.Commands[4].Enabled = false;
            }
            chart1.UserCommand += new
              SysaVo.ChartFX.CommandUIEventHandler(UserCommand_Value);
            chart1.UserCommand += new
              SysaVo.ChartFX.CommandUIEventHandler(UserCommand_Clear_Labels);

            // GroupData is non-null only when GroupDataVector was given, so this repeats the
            // earlier group test.
            if (GroupData != null)
            {
                chart1.UserCommand += new
                  SysaVo.ChartFX.CommandUIEventHandler(UserCommand_Group);
            }
            else
            {
                chart1.Commands[1].Enabled = false;
            }

            if (array_mismatch_error)
            {
                // The message is shown last, after the chart already has its axes and handlers. In
                // this case the chart holds no data points written by this method.
                MessageBox.Show("Can't graph QQ plot since\n Array Sizes do NOT match!");
            }


        } // end BuildSingleQQ_Plot



        /// <summary>
        /// Called when a "User has invoked a Chart UI" that was specified within the XML
        /// file. This includes the user specifying tool strip menu items.
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">UI Command Arguments</param>
        /// </summary>
        private void UserCommand_Group(object sender,
          SysaVo.ChartFX.CommandUIEventArgs e)
        {
            SysaVo.ChartFX.Chart c = (SysaVo.ChartFX.Chart)sender;
            c.AllowEdit = true; // overide to allow tool strip commands            

            // Group mode clears the other two flags. Handlers attached by earlier commands stay
            // subscribed, so the flags are what make only the most recently chosen mode act. A
            // MouseDown_Group handler is attached on each group command, and the chart is then
            // refreshed.
            if (e.ID == 1)
            {
                valFlag = false;
                grpFlag = true;
                obsFlag = false;
                c.MouseDown += new SysaVo.ChartFX.MouseEventHandlerX(MouseDown_Group);
                c.Refresh();
            }
        }

        private void UserCommand_Clear_Labels(object sender,
          SysaVo.ChartFX.CommandUIEventArgs e)
        {
            SysaVo.ChartFX.Chart c = (SysaVo.ChartFX.Chart)sender;

            // Clearing turns all three modes off, so no mouse handler adds labels until another
            // mode command arrives. It then removes the labels already shown.
            if (e.ID == 2)
            {
                grpFlag = false;
                obsFlag = false;
                valFlag = false;
                Clear_Labels(c);
            }

        }

        private void UserCommand_Value(object sender,
          SysaVo.ChartFX.CommandUIEventArgs e)
        {
            SysaVo.ChartFX.Chart c = (SysaVo.ChartFX.Chart)sender;
            c.AllowEdit = true; // overide to allow tool strip commands

            // Value mode: once this handler is attached, MouseDown_Value turns on labels that use
            // the %v mask.
            if (e.ID == 3)
            {
                valFlag = true;
                grpFlag = false;
                obsFlag = false;
                c.MouseDown += new SysaVo.ChartFX.MouseEventHandlerX(MouseDown_Value);
                c.Refresh();
            }
        }

        private void UserCommand_Observation(object sender,
          SysaVo.ChartFX.CommandUIEventArgs e)
        {
            SysaVo.ChartFX.Chart c = (SysaVo.ChartFX.Chart)sender;
            c.AllowEdit = true; // overide to allow tool strip commands

            // Observation mode. This handler is subscribed only when observation strings were
            // supplied, so Observation holds them here.
            if (e.ID == 4)
            {
                valFlag = false;
                grpFlag = false;
                obsFlag = true;
                c.MouseDown += new SysaVo.ChartFX.MouseEventHandlerX(MouseDown_Observation);
                c.Refresh();
            }
        }


        private void MouseDown_Group(object sender,
          SysaVo.ChartFX.MouseEventArgsX e)
        {
            SysaVo.ChartFX.Chart c = (SysaVo.ChartFX.Chart)sender;

            int s = e.Series;
            int p = e.Point;

            // Acts only on a hit on a data point while group mode is on. c.Point[p] is addressed
            // by point index alone, and the label text follows whatever PointLabelMask the chart
            // holds at that moment.
            if ((e.HitType == HitType.Point) && grpFlag)
            {
                c.Point[p].PointLabels = true;
                // The bounds check guards against a point index beyond the group array.
                if (p < GroupData.Length)
                {
                    c.Point[p].Tag = GroupData[p];
                }
                c.Refresh();
            }
        }

        private void MouseDown_Observation(object sender,
          SysaVo.ChartFX.MouseEventArgsX e)
        {
            SysaVo.ChartFX.Chart c = (SysaVo.ChartFX.Chart)sender;

            int s = e.Series;
            int p = e.Point;

            // Tags the clicked point in the clicked series with the observation string at the same
            // point index, sets the chart-wide %L mask, and turns that point's label on.
            if ((e.HitType == HitType.Point) && obsFlag)
            {
                c.Point[s, p].Tag = Observation[p];
                c.PointLabelMask = "%L";
                c.Point[s, p].PointLabels = true;
                c.Refresh();
            }
        }

        private void MouseDown_Value(object sender,
          SysaVo.ChartFX.MouseEventArgsX e)
        {
            SysaVo.ChartFX.Chart c = (SysaVo.ChartFX.Chart)sender;

            int s = e.Series;
            int p = e.Point;

            if ((e.HitType == HitType.Point) && valFlag)
            {
                // PointLabelMask is a chart-wide setting, so switching it to %v also changes
                // labels that are already on.
                c.PointLabelMask = "%v";
                c.Point[s, p].PointLabels = true;
                c.Refresh();
            }
        }

        private void Clear_Labels(SysaVo.ChartFX.Chart chart1)
        {
            // Walks the first Observation.Length point indices and clears labels through both the
            // single-index Point and each series' point. This removes labels set the group way
            // (Point[p]) and the observation or value way (Point[s, p]).
            for (int i = 0; i < Observation.Length; i++)
            {
                chart1.Point[i].PointLabels = false;
                for (int j = 0; j < chart1.NSeries; j++)
                {
                    chart1.Point[j, i].PointLabels = false;
                }
            }
            chart1.Refresh();
        }

        public void set_Graph(Graph a_graph)
        {
            this.graph = a_graph;
        }


        /// <summary>
        /// Pad or shorten the existing array to the maxSize by adding padValue reaching down
        /// to maxSize or by shortening the array down to maxSize.
        /// </summary>
        /// <param name="originalArray"></param>
        /// <param name="paddedArray"></param>
        /// <param name="maxCount"></param>
        /// <param name="padValue"></param>
        private void PadArray(double[] originalArray, out double[] paddedArray, int maxCount, double padValue)
        {
            // A null input gives null. An input already at maxCount is returned as the same array
            // object, with nothing replaced.
            if (originalArray == null)
            {
                paddedArray = null;
                return;
            }

            // if the original array length equals the maxium length then there is nothing to do
            if (originalArray.Length == maxCount)
            {
                paddedArray = originalArray;
                return;
            }

            // Otherwise a new array is built. Entries exactly equal to 1.0e+31 become padValue,
            // and every position past the input's length is padValue too. For example, [1, 1e31,
            // 3] padded to 5 with NaN gives [1, NaN, 3, NaN, NaN].
            paddedArray = new double[maxCount];
            int i = 0;
            for (; i < originalArray.Length; i++)
            {
                if (originalArray[i] != 1.0e+31)
                {
                    paddedArray[i] = originalArray[i];
                }
                else
                {
                    paddedArray[i] = padValue;
                }
            }

            // i carries on from where the copy loop stopped, so only the tail is filled.
            for (; i < maxCount; i++)
            {
                paddedArray[i] = padValue;
            }
        }

        private int maxL(object[] objArray)
        {
            int max = 0;
            foreach (double[] a in objArray)
            {
                if (a != null)
                {
                    if (max < a.Length)
                    {
                        max = a.Length;
                    }
                }
            }

            return max;
        }

        /// <summary>
        /// This suppresses the middle line and zero line if they are at
        /// the extremes of the plot
        /// </summary>
        /// <param name="chart1">The chart object.</param>
        private static void RemoveZeroGridline(SysaVo.ChartFX.Chart chart1)
        {
            // Assigning BreakZero and then XOR-ing it out leaves each axis Style with no flags
            // set. Any style set on the axis earlier is therefore replaced as well.
            chart1.AxisX.Style = SysaVo.ChartFX.AxisStyle.BreakZero;
            chart1.AxisY.Style = SysaVo.ChartFX.AxisStyle.BreakZero;

            chart1.AxisX.Style ^= SysaVo.ChartFX.AxisStyle.BreakZero;
            chart1.AxisY.Style ^= SysaVo.ChartFX.AxisStyle.BreakZero;

        }

        private static void ChangeYMin(SysaVo.ChartFX.Chart chart1, double minimum)
        {
            chart1.AxisY.Min = minimum;
        }

        private static void ChangeXMax(SysaVo.ChartFX.Chart chart1, double maximum)
        {
            chart1.AxisX.Max = maximum;
        }

        private static void ChangeXMin(SysaVo.ChartFX.Chart chart1, double minimum)
        {
            chart1.AxisX.Min = minimum;
        }

        private static void ChangeYMax(SysaVo.ChartFX.Chart chart1, double maximum)
        {
            chart1.AxisY.Max = maximum;
        }

        private static double fudge_range(double range)
        {
            if (range < 5.0e-11)
            {
                return 5.0;
            }
            else
            {
                return range;
            }
        }

        public void changeXaxisPrecision(SysaVo.ChartFX.Chart chart1, double range)
        {
            // Picks the label format, decimals and tick step from range bands tested from the
            // smallest upward; the first band whose bound exceeds range is used. For range 0.3 the
            // < 0.5 band applies: 3 decimals and step 0.05, about 6 steps across the span.
            if (range < 5.0e-10)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 14;
                // Below 5e-10 the step is a fifth of the range itself, so a range of 2e-10 gives a
                // step of 4e-11.
                chart1.AxisX.Step = range / 5.0;
                chart1.AxisX.Style = SysaVo.ChartFX.AxisStyle.Custom;
            }
            else
            if (range < 2.5e-9)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 12;
                chart1.AxisX.Step = 2.5 * 1e-10;
                chart1.AxisX.Style = SysaVo.ChartFX.AxisStyle.Custom;
            }
            else
            if (range < 5.0e-9)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 10;
                chart1.AxisX.Step = 2.5 * 1e-9;
                chart1.AxisX.Style = SysaVo.ChartFX.AxisStyle.Custom;
            }
            else
            if (range < 25.0e-9)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 11;
                chart1.AxisX.Step = 2.5 * 1e-9;
                chart1.AxisX.Style = SysaVo.ChartFX.AxisStyle.Custom;
            }
            else if (range < 5.0e-8)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 8;
                chart1.AxisX.Step = 2.5 * 1e-8;
                chart1.AxisX.Style = SysaVo.ChartFX.AxisStyle.Custom;
                // Where Custom and StaggeredLabels are both assigned, the second assignment
                // replaces the first, so StaggeredLabels is what remains.
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 2.5e-7)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 8;
                chart1.AxisX.Step = 2.5 * 1e-8;
                chart1.AxisX.Style = SysaVo.ChartFX.AxisStyle.Custom;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5.0e-7)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Number;
                chart1.AxisX.LabelsFormat.Decimals = 8;
                chart1.AxisX.Step = 2.5 * 1e-7;
                chart1.AxisX.Style = SysaVo.ChartFX.AxisStyle.Custom;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 2.5e-6)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 8;
                chart1.AxisX.Step = 2.5 * 1e-7;
                chart1.AxisX.Style = SysaVo.ChartFX.AxisStyle.Custom;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5.0e-6)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 6;
                chart1.AxisX.Step = 5e-7;
                chart1.AxisX.Style = SysaVo.ChartFX.AxisStyle.Custom;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 25.0e-6)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 7;
                chart1.AxisX.Step = 25.0e-7;
                chart1.AxisX.Style = SysaVo.ChartFX.AxisStyle.Custom;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5.0e-5)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 6;
                chart1.AxisX.Step = 5e-6;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 25.0e-5)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 6;
                chart1.AxisX.Step = 25.0e-6;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5.0e-4)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 5;
                chart1.AxisX.Step = 5.0e-5;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 25.0e-4)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 5;
                chart1.AxisX.Step = 25e-5;
                chart1.AxisX.Style = SysaVo.ChartFX.AxisStyle.Custom;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5.0e-3)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 5;
                chart1.AxisX.Step = 5e-4;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 25.0e-3)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 4;
                chart1.AxisX.Step = 2e-3;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5.0e-2)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 4;
                chart1.AxisX.Step = 5e-3;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 0.1)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 3;
                chart1.AxisX.Step = 1e-2;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 0.25)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 3;
                chart1.AxisX.Step = 2e-2;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 0.5)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 3;
                chart1.AxisX.Step = 5e-2;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 1)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 2;
                chart1.AxisX.Step = 1e-1;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 2.5)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 2;
                chart1.AxisX.Step = 2e-1;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 2;
                chart1.AxisX.Step = 5e-1;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 20)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 1;
                chart1.AxisX.Step = 1;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 200)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 1;
                chart1.AxisX.Step = 10;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 2000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 100;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 20000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 1000;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 100000)
            {
                // From 20,000 up the labels switch to scientific format with no decimals. A range
                // of 50,000 lands here with a step of 10,000.
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 10000;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 200000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 20000;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 500000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 50000;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 800000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 80000;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 1000000)
            {
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = 100000;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
            else if (range > 100000)
            {
                // Ranges below 1,000,000 matched an earlier band, so this one catches 1,000,000
                // and above, with a step of a tenth of the range; 3,000,000 gives 300,000. A NaN
                // range matches no band and leaves the axis settings unchanged.
                chart1.AxisX.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisX.LabelsFormat.Decimals = 0;
                chart1.AxisX.Step = range / 10.0;
                chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            }
        }

        public void changeYaxisPrecision(SysaVo.ChartFX.Chart chart1, double range)
        {
            // Same banded approach as the X version, but the bands and steps differ. For example,
            // a range of 1e-8 falls in the < 2.5e-8 band here with step 5e-10, whereas the X
            // version gives step 2.5e-9.
            if (range < 5.0e-11)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
                // Below 5e-11 the step is a third of the range, and Decimals keeps whatever value
                // it had before.
                chart1.AxisY.Step = range / 3.0;
            }
            else if (range < 5.0e-10)
            {
                // This band and a few others leave AxisY.Style untouched, so the style from an
                // earlier call or from RemoveZeroGridline stays in place.
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 12;
                chart1.AxisY.Step = 5 * 1e-11;
            }
            else if (range < 2.5e-9)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 12;
                chart1.AxisY.Step = 2.5 * 1e-10;
            }
            else if (range < 5.0e-9)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 11;
                chart1.AxisY.Step = 5 * 1e-10;
            }
            else if (range < 2.5e-8)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 10;
                chart1.AxisY.Step = 5 * 1e-10;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5.0e-8)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 10;
                chart1.AxisY.Step = 5 * 1e-9;
            }
            else if (range < 2.5e-7)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 9;
                chart1.AxisY.Step = 25.0 * 1e-9;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5.0e-7)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 9;
                chart1.AxisY.Step = 5.0 * 1e-8;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 2.5e-6)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 8;
                chart1.AxisY.Step = 2.5e-7;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5.0e-6)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 7;
                chart1.AxisY.Step = 5e-7;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 2.5e-5)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 7;
                chart1.AxisY.Step = 2.5 * 1e-6;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5.0e-5)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 6;
                chart1.AxisY.Step = 5e-6;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 2.5e-4)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 6;
                chart1.AxisY.Step = 2.5 * 1e-5;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5.0e-4)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 5;
                chart1.AxisY.Step = 5.0e-5;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 2.5e-3)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 5;
                chart1.AxisY.Step = 2.5e-4;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5.0e-3)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 5;
                chart1.AxisY.Step = 5e-4;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 2.5e-2)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 4;
                chart1.AxisY.Step = 2e-3;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5.0e-2)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 4;
                chart1.AxisY.Step = 5e-3;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 0.1)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 3;
                chart1.AxisY.Step = 1e-2;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 0.25)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 3;
                chart1.AxisY.Step = 2e-2;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 0.5)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 3;
                chart1.AxisY.Step = 5e-2;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 1)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 2;
                chart1.AxisY.Step = 1e-1;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 2.5)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 2;
                chart1.AxisY.Step = 2e-1;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 5)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 2;
                chart1.AxisY.Step = 5e-1;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 20)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 1;
                chart1.AxisY.Step = 1;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 200)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 1;
                chart1.AxisY.Step = 10;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 2000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 100;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 20000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.General;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 1000;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 100000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 10000;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 200000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 20000;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 500000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 50000;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 800000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 80000;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range < 1000000)
            {
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = 100000;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
            else if (range > 100000)
            {
                // Ranges of 1,000,000 and more land here; a range of 5,000,000 gives a step of
                // 500,000.
                chart1.AxisY.LabelsFormat.Format = AxisFormat.Scientific;
                chart1.AxisY.LabelsFormat.Decimals = 0;
                chart1.AxisY.Step = range / 10.0;
                chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            }
        }

        /// <summary>
        /// This just draws the Y=X line from the minimum to the maximum
        /// on both axes
        /// </summary>
        /// <param name="chart1">The chart object.</param>
        public void draw_X_equals_Y_Line(SysaVo.ChartFX.Chart chart1)
        {
            // minY and maxY are read from the X axis, and minX and maxX from the Y axis.
            double minY = chart1.AxisX.Min;
            double maxY = chart1.AxisX.Max;
            double minX = chart1.AxisY.Min;
            double maxX = chart1.AxisY.Max;

            // Both minima become the larger of the two axis minima, and both maxima the larger of
            // the two axis maxima, so the two ends lie on Y = X. With an X axis of [-1, 12] and a
            // Y axis of [-2, 12], the line runs from (-1, -1) to (12, 12).
            if (minY > minX)
            {
                minX = minY;
            }
            else
            {
                minY = minX;
            }

            if (maxY > maxX)
            {
                maxX = maxY;
            }
            else
            {
                maxY = maxX;
            }
            draw_Line_XY(chart1, minX, minY, maxX, maxY, "Y = X \r\n       ", DashStyle.Solid);
            // After draw_Line_XY the chart has one more series. This index is the new NSeries
            // minus one, the line's own series.
            chart1.Series[chart1.NSeries - 1].PointLabels = false;
        }

        public void draw_Line_XY(
          SysaVo.ChartFX.Chart chart1,
          double x1,
          double y1,
          double x2,
          double y2,
          string label,
          DashStyle style)
        {
            chart1.Refresh();
            // The new series goes at index NSeries. Opening with series + 1 and AllocHidden adds
            // it after the existing ones and keeps the current point count.
            int series = chart1.NSeries;
            chart1.OpenData(COD.Values | COD.AllocHidden, series + 1, chart1.NValues);
            chart1.OpenData(COD.XValues | COD.AllocHidden, series + 1, chart1.NValues);

            chart1.Series[series].Gallery = Gallery.Lines;

            chart1.Series[series].LineStyle = style;
            chart1.Series[series].Color = System.Drawing.Color.Black;
            chart1.Series[series].MarkerShape = MarkerShape.None;
            chart1.Series[series].PointLabels = false;
            // Only points 0 and 1 are written; they hold the two ends (x1, y1) and (x2, y2). Their
            // empty tags give empty labels under the %L mask.
            chart1.Value[series, 0] = y1;
            chart1.Value[series, 1] = y2;
            chart1.XValue[series, 0] = x1;
            chart1.XValue[series, 1] = x2;
            chart1.Point[series, 0].Tag = "";
            chart1.Point[series, 1].Tag = "";
            chart1.PointLabelMask = "%L";
            chart1.CloseData(COD.XValues);
            chart1.CloseData(COD.Values);

            // An empty label skips the call. Otherwise the anchor is the midpoint of the X axis
            // horizontally and (y1 + y2) / 4 vertically; for ends at y 0 and 12, that is 3.
            if (label != "")
            {
                put_Label_mod(chart1, (chart1.AxisX.Max + chart1.AxisX.Min) / 2, (y1 + y2) / 4,
                     label, false, System.Drawing.Color.Black);
            }
        }


        public void put_Label(
          SysaVo.ChartFX.Chart chart1,
          double dX, double dY, string line_label, bool Flag)
        {

        }

        private void put_Label_mod(SysaVo.ChartFX.Chart chart1, double dX, double dY,
          string line_label, bool flag2, System.Drawing.Color color)
        {
        }

        public void draw_Line(
          SysaVo.ChartFX.Chart chart1,
          double x1, double y1,
          double x2, double y2,
          string label,
          DashStyle style, System.Drawing.Color color)
        {
            chart1.Refresh();

            int series = chart1.NSeries;

            chart1.OpenData(COD.Values | COD.AllocHidden, series + 1, chart1.NValues);
            chart1.OpenData(COD.XValues | COD.AllocHidden, series + 1, chart1.NValues);

            chart1.Series[series].Gallery = Gallery.Lines;

            chart1.Series[series].LineStyle = style;
            // Unlike draw_Line_XY, this takes the colour from the caller and draws the line at
            // width 2.
            chart1.Series[series].LineWidth = 2;
            chart1.Series[series].Color = color;
            chart1.Series[series].MarkerShape = MarkerShape.None;
            chart1.Series[series].PointLabels = false;
            chart1.Value[series, 0] = y1;
            chart1.Value[series, 1] = y2;
            chart1.XValue[series, 0] = x1;
            chart1.XValue[series, 1] = x2;
            chart1.Point[series, 0].Tag = "";
            chart1.Point[series, 1].Tag = "";
            chart1.PointLabelMask = "%L";
            chart1.CloseData(COD.XValues);
            chart1.CloseData(COD.Values);

            // flag2 alternates across calls. With flag2 true and a non-empty label, the call
            // passes true and leaves flag2 false; the next such call passes false and sets it true
            // again. A call with an empty label always takes the second branch and leaves flag2
            // true.
            if (label != "" && (flag2 == true))
            {
                put_Label_mod(chart1, (x2 + x1) / 2, (y2 + y1) / 2,
                  label, flag2, color);
                flag2 = false;
            }
            else
            {
                put_Label_mod(chart1, (x2 + x1) / 2, (y2 + y1) / 2,
                  label, flag2, color);
                flag2 = true;
            }
        }

        /// <summary>
        /// This draws a vertical line on the plot border extended by 5% at X_Value,
        /// and labels it with the value and vert_label
        /// </summary>
        /// <param name="chart1">The chart object.</param>
        /// <param name="line_Number">The line number used in the chart object. It is
        /// easiest to just use line 1 since it never gets changed.</param>
        /// <param name="X_Value">The first value on the X axis on which to draw the line.</param>
        /// <param name="vert_label">The vertical label</param>
        public void draw_Vertical_line(
          SysaVo.ChartFX.Chart chart1,
          int line_Number,
          double X_Value,
          string vert_label)
        {
            // extend Xaxis by 5% of max value if X value is greater than
            if (X_Value > chart1.AxisX.Max)
            {
                // The axis grows only when X_Value lies outside it, by a twentieth of the distance
                // to the opposite end. With an X axis of [0, 10], X_Value 20 sets Max to 21, and
                // X_Value -10 sets Min to -11.
                ChangeXMax(chart1, X_Value + (X_Value - chart1.AxisX.Min) / 20.0);
            }
            if (X_Value < chart1.AxisX.Min)
            {
                ChangeXMin(chart1, X_Value - (chart1.AxisX.Max - X_Value) / 20.0);
            }

            // line_Number is 1-based: 1 selects ConstantLines[0], so line_Number must be at least
            // 1.
            chart1.ConstantLines[line_Number - 1].Value = X_Value;
            chart1.ConstantLines[line_Number - 1].Color = System.Drawing.Color.Red;
            chart1.ConstantLines[line_Number - 1].Axis = AxisItem.X;

            if (vert_label != "")
            {
                // The label is anchored at half of the Y axis maximum and uses the flag2 toggle
                // shared with the other drawing methods.
                if (flag2)
                {
                    put_Label(chart1, X_Value, chart1.AxisY.Max / 2.0, vert_label, true);
                    flag2 = false;
                }
                else
                {
                    put_Label(chart1, X_Value, chart1.AxisY.Max / 2.0, vert_label, false);
                    flag2 = true;
                }

            }
        }

        public void draw_Regression_Line(
          SysaVo.ChartFX.Chart chart1,
          double[] Xdata, double[] Ydata)
        {
            // The two outputs a and b are used as the height a + b·x at each end of the X axis, so
            // the line spans the full axis. With a = 1, b = 2 and an X axis of [0, 10], it runs
            // from (0, 1) to (10, 21) in dark blue.
            NR.bobfit(Xdata.Length, Xdata, Ydata, out double a, out double b);

            draw_Line(chart1, chart1.AxisX.Min, a + (chart1.AxisX.Min * b),
              chart1.AxisX.Max, a + (chart1.AxisX.Max * b), "", DashStyle.Solid, System.Drawing.Color.DarkBlue);
        }


        /// <summary>
        /// This draws a horizontal on the plot border extended by 5% at Y_Value, and labels it with the value and
        /// horiz_label and then updates the x axis range by 20% if necessary. The constant line
        /// must be present in the xml document.
        /// </summary>
        /// <param name="chart1">The chart object.</param>
        /// <param name="line_Number">The line number of the constant line in the chart
        /// object.</param>
        /// <param name="Y_Value">The value on the Y axis.</param>
        /// <param name="horiz_label">The horizontal label.</param>
        ///  <param name="num">The number of tests that were run.</param>
        public void draw_Horizontal_line_(
          SysaVo.ChartFX.Chart chart1,
          int line_Number,
          double Y_Value,
          string horiz_label,
          double num)
        {
            // extend Yaxis by 5% of max value if Y value is greater than
            if (Y_Value > chart1.AxisY.Max)
            {
                // Uses the same extension rule as the vertical line, applied to the Y axis. With a
                // Y axis of [0, 10], Y_Value 30 sets Max to 31.5.
                ChangeYMax(chart1, Y_Value + (Y_Value - chart1.AxisY.Min) / 20.0);
            }
            if (Y_Value < chart1.AxisY.Min)
            {
                ChangeYMin(chart1, Y_Value - (chart1.AxisY.Max - Y_Value) / 20.0);
            }

            // line_Number is 1-based here, unlike LineNumb in draw_Horizontal_line.
            chart1.ConstantLines[line_Number - 1].Value = Y_Value;
            chart1.ConstantLines[line_Number - 1].Color = System.Drawing.Color.Red;
            chart1.ConstantLines[line_Number - 1].Axis = AxisItem.Y;

            if (horiz_label != "")
            {
                if (flag2)
                {
                    // The label is anchored at the right end of the X axis at height Y_Value,
                    // using the shared flag2 toggle.
                    put_Label(chart1, chart1.AxisX.Max, Y_Value, horiz_label, true);
                    flag2 = false;
                }
                else
                {
                    put_Label(chart1, chart1.AxisX.Max, Y_Value, horiz_label, false);
                    flag2 = true;
                }

            }
        }

        //
        // This updates the Y axis range only when the value is outside the range.
        // Then the chart1 changes to match the data.
        // 
        public void updateYaxisRange(SysaVo.ChartFX.Chart chart1, double value)
        {
            // The axis changes only when value falls outside [min, max]. Each end then moves a
            // twentieth of the distance from value to the opposite end beyond value.
            bool flag = false;
            double max = chart1.AxisY.Max;
            double min = chart1.AxisY.Min;
            if (value > max)
            {
                flag = true;
                max = value + (value - min) / 20.0;
            }

            if (value < min)
            {
                flag = true;
                min = value - (max - value) / 20.0;
            }

            // range is used only when an end moved; then both limits and the tick precision are
            // reset together. With an axis of [0, 10] and value 30: max becomes 31.5 and range
            // 31.5, which selects step 10 with one decimal. A value inside the axis changes
            // nothing.
            double range = max - min;
            if (flag)
            {
                ChangeYMin(chart1, min);
                ChangeYMax(chart1, max);
                changeYaxisPrecision(chart1, range);
            }
        }

        /// <summary>
        /// This draws a horizontal on the plot border extended by 5% at Y_Value, and labels it with the value and
        /// horiz_label and then updates the x axis range by 20% if necessary. The constant line
        /// must be present in the xml document.
        /// </summary>
        /// <param name="chart1">The chart object.</param>
        /// <param name="Y_Value">The value on the Y axis.</param>
        /// <param name="horiz_label">The horizontal label.</param>
        public void draw_Horizontal_line(
          SysaVo.ChartFX.Chart chart1,
          double Y_Value,
          string horiz_label)
        {
            // extend Yaxis by 5% of max value if Y value is greater than
            if (Y_Value > chart1.AxisY.Max)
            {
                ChangeYMax(chart1, Y_Value + (Y_Value - chart1.AxisY.Min) / 20.0);
            }
            if (Y_Value < chart1.AxisY.Min)
            {
                ChangeYMin(chart1, Y_Value - (chart1.AxisY.Max - Y_Value) / 20.0);
            }

            // LineNumb indexes ConstantLines from 0 and advances after every call, so the first
            // call uses ConstantLines[0], the next ConstantLines[1], and so on.
            chart1.ConstantLines[LineNumb].Value = Y_Value;
            chart1.ConstantLines[LineNumb].Color = System.Drawing.Color.Red;
            chart1.ConstantLines[LineNumb].Axis = AxisItem.Y;

            if (horiz_label != "")
            {
                if (flag2)
                {
                    // The current flag2 value is passed before it is flipped.
                    put_Label(chart1, chart1.AxisX.Max, Y_Value, horiz_label, flag2);
                    flag2 = false;
                }
                else
                {
                    put_Label(chart1, chart1.AxisX.Max, Y_Value, horiz_label, flag2);
                    flag2 = true;
                }

            }
            LineNumb++;
        }

        public void draw_Curved_Line(
          SysaVo.ChartFX.Chart chart1,
          double[] X_Array,
          double[] Y_Array,
          System.Drawing.Color color, bool put_label, string label_text)
        {
            int length = Y_Array.Length;
            // The series is laid out with twice as many points as Y_Array has. PadArray fills the
            // extra X positions with NaN and the extra Y positions with 1e108; for 5 Y values,
            // points 5 to 9 hold these fill values.
            int length_X_Array = Y_Array.Length * 2;

            // The curve becomes the series at index NSeries, after every existing series.
            int series2 = chart1.NSeries;

            // MinBound is xminimun MaxBound is xmaximum and MinBoundY is yminimum
            double MinBound = chart1.AxisX.Min; //xminimum
            // The bounds start from the current axis limits, so they can only widen; the axes
            // change below only where the curve reaches past them.
            double MinBoundY = chart1.AxisY.Min;
            double MaxBoundY = chart1.AxisY.Max;  // ymaximum1 
            double MaxBound = chart1.AxisX.Max;

            double[] X_Array_New = null;
            double[] Y_Array_New = null;
            chart1.SmoothFlags = SmoothFlags.None;
            // Opening with one series more than NSeries, and AllocHidden, adds a new series after
            // all the existing ones.
            chart1.OpenData(COD.Values | COD.AllocHidden, series2 + 1, -1);
            chart1.OpenData(COD.XValues | COD.AllocHidden, series2 + 1, -1);

            for (int i = 0; i < length_X_Array; i++)
            {
                PadArray(X_Array, out X_Array_New, length_X_Array, Double.NaN);
                PadArray(Y_Array, out Y_Array_New, length_X_Array, 1e108);

                chart1.Point[series2, i].PointLabels = false;
                chart1.Value[series2, i] = Y_Array_New[i];
                chart1.XValue[series2, i] = X_Array_New[i];
                // Only non-NaN values below 1e31 count toward the bounds, which keeps the NaN and
                // 1e108 fill values out.
                if (!double.IsNaN(Y_Array_New[i]) && Y_Array_New[i] < 1.0e+31)
                {
                    if (!Double.IsNaN(Y_Array_New[i]) && Y_Array_New[i] < MinBoundY)
                    {
                        MinBoundY = Y_Array_New[i];
                    }
                    if (!double.IsNaN(Y_Array[i]) && Y_Array_New[i] > MaxBoundY)
                    {
                        MaxBoundY = Y_Array_New[i];
                    }
                }
                if (!double.IsNaN(X_Array_New[i]) && (X_Array_New[i] < 1.0e+31))
                {
                    if (!Double.IsNaN(X_Array_New[i]) && X_Array_New[i] < MinBound)
                    {
                        MinBound = X_Array_New[i];
                    }
                    if (!Double.IsNaN(X_Array_New[i]) && X_Array_New[i] > MaxBound)
                    {
                        MaxBound = X_Array_New[i];
                    }
                }
            }

            chart1.Series[series2].Gallery = Gallery.Curve;
            chart1.Series[series2].Color = color;
            chart1.Series[series2].MarkerShape = MarkerShape.None;
            chart1.Series[series2].PointLabels = false;
            chart1.Series[series2].LineStyle = DashStyle.Solid;
            RemoveZeroGridline(chart1);
            // New limits add a twentieth of the combined span. With an X axis of [0, 10] and a
            // curve reaching 30, MaxBound is 30 and Max becomes 31.5.
            if (MaxBound > chart1.AxisX.Max)
            {
                ChangeXMax(chart1, MaxBound + (MaxBound - MinBound) / 20.0);
            }
            if (MinBound < chart1.AxisX.Min)
            {
                ChangeXMin(chart1, MinBound - (MaxBound - MinBound) / 20.0);
            }

            if (MaxBoundY > chart1.AxisY.Max)
            {
                ChangeYMax(chart1, MaxBoundY + (MaxBoundY - MinBoundY) / 20.0);
            }
            if (MinBoundY < chart1.AxisY.Min)
            {
                ChangeYMin(chart1, MinBoundY - (MaxBoundY - MinBoundY) / 20.0);
            }



            // Precision follows the combined bounds. Both axis styles are then set to
            // StaggeredLabels, replacing any Custom style the precision methods chose.
            changeYaxisPrecision(chart1, MaxBoundY - MinBoundY);
            changeXaxisPrecision(chart1, MaxBound - MinBound);

            chart1.AxisX.Style = AxisStyle.StaggeredLabels;
            chart1.AxisY.Style = AxisStyle.StaggeredLabels;
            // The label anchor is the middle of the real points: for 7 Y values it is index (7 -
            // 1) / 2 = 3, and integer division makes 6 values use index 2.
            double label_X = chart1.XValue[series2, (length - 1) / 2];
            double label_Y = chart1.Value[series2, (length - 1) / 2];

            if (put_label && label_text != null)
            {
                put_Label_mod(chart1, label_X, label_Y, label_text, false, color);
            }
            chart1.Refresh();
        }

        /// <summary>
        /// Add prediction points to the current chart in red.
        /// </summary>
        /// <param name="chart1"></param>
        /// <param name="Pred_X"></param>
        /// <param name="Pred_Y"></param>
        public void add_Prediction_Points(
          SysaVo.ChartFX.Chart chart1,
          double[] Pred_X, double[] Pred_Y)
        {
            // Predicted points become a new red scatter series after the existing ones, each drawn
            // with a size-4 marble marker.
            short markerSize = 4;

            int pred_Series = chart1.NSeries;
            chart1.OpenData(COD.Values | COD.AllocHidden, pred_Series + 1, -1);
            chart1.OpenData(COD.XValues | COD.AllocHidden, pred_Series + 1, -1);

            chart1.Series[pred_Series].Gallery = Gallery.Scatter;
            chart1.Series[pred_Series].Color = System.Drawing.Color.Red;
            chart1.Series[pred_Series].MarkerShape = MarkerShape.Marble;
            chart1.Series[pred_Series].PointLabels = false;

            // Now put the predicted points in the chart value

            for (int i = 0; i < Pred_X.Length; i++)
            {
                // Pred_Y is read at every index of Pred_X, so it needs at least as many entries.
                chart1.Value[pred_Series, i] = Pred_Y[i];
                chart1.XValue[pred_Series, i] = Pred_X[i];
                chart1.Point[pred_Series, i].MarkerSize = markerSize;
            }
            chart1.CloseData(COD.XValues);
            chart1.CloseData(COD.Values);
        }
    } // end class CQQ

}
