/*
 * Turns the worksheet columns the user selects into box plots, outlier-test output and Q-Q plots,
 * each started from a menu command. Most commands first check the sheet through dal and then ask
 * for columns with GetUserVariablesSelection. They pull one double[] per series with dal.GetData,
 * optionally split by a group column, and hand each series to statsLibOutputF for computation. The
 * results are loaded into a GraphF that draws on the chart of a Graph window made by
 * WindowGenerator, and the window is shown after drawing. Plot settings such as the
 * black-and-white and regression-line flags come from the shared varValTable, keyed by VAR
 * constants. Several handlers wrap the work in a catch that passes a LicenseException to
 * Graph.Refused.
 */
using System;
using BlockA;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Data;
using ScoutLib;
using BlockC;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

namespace CyriRel
{
    public partial class Worksheet : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens one box-plot window per series rather than one combined chart. Each raw series is
        /// first passed through statsLibOutputF.ScoutFix, and only that output is plotted. Up to
        /// four optional labelled values, read from varValTable, are drawn alike on every window.
        /// </summary>
        private void menuBoxPlot_FULL_Individual( ISelectedData selectedData )
        {
            // Black-and-white drawing flag; it is passed unchanged to DrawBoxPlot for every
            // window. The unboxing cast throws if the table entry is not a bool.
            bool bw_f = (bool) varValTable[ VAR.b_GF_BOXPLOT_FULL_BW_FLAG ];

            object[] xValArr;

            string[] names = null;
            string[] legendNames;
            string[] allnames;

            object[] uvValArr;

            double[] vt = null;
            double[] scoutData;

            string window_name = null;
            Graph graph_handle;
            GraphF graphf_handle;

            int[] xSelectedCols = selectedData.GetXSelectedColIndices();
            int groupByCol = selectedData.GetGroupColVar();

            // Fills xValArr with one double[] per series, and legendNames and allnames in parallel
            // with it. The two name arrays are joined below into the window titles.
            dal.GetData( xSelectedCols, groupByCol, out xValArr, out legendNames, out allnames, true );


                
            // uvValArr keeps the ScoutFix result for each series at the same index as xValArr, so
            // uvValArr[j] in the drawing loop pairs with names[j].
            uvValArr = new object[ xValArr.Length ];
            for ( int i = 0; i < xValArr.Length; i++ )
            {
                vt = (double[]) xValArr[i];
                                
                // ScoutFix hands its result back through the out array, and only that result is
                // stored; vt itself is not plotted.
                statsLibOutputF.ScoutFix( vt, out scoutData );

                uvValArr[i] = scoutData;
            }
                        
            names = new string[ legendNames.Length ];

            // The four label slots are parallel arrays indexed 0 to 3, one slot per check box. An
            // unchecked slot keeps the defaults of 0.0 and null, and its false flag is passed to
            // DrawBoxPlot together with them.
            string[] labelStrings = new string[4];
            double[] labelValues = new double[4];
            bool[] addlabelflags = new bool[4];

            addlabelflags[0] = (bool) varValTable[VAR.b_GF_BOXPLOT_FULL_CheckBox1];
            
            // Value and text are read only when the box is checked, so the double cast on the
            // value entry is never attempted for an unchecked slot.
            if ( addlabelflags[0] )
            {
                labelValues[0] = (double) varValTable[VAR.d_GF_BOXPLOT_FULL_Value1];
                labelStrings[0] = varValTable[VAR.t_GF_BOXPLOT_FULL_Label1].ToString();

            }

            addlabelflags[1] = (bool) varValTable[VAR.b_GF_BOXPLOT_FULL_CheckBox2];

            if ( addlabelflags[1] )
            {
                labelValues[1] = (double)varValTable[VAR.d_GF_BOXPLOT_FULL_Value2];
                labelStrings[1] = varValTable[VAR.t_GF_BOXPLOT_FULL_Label2].ToString();
            }

            addlabelflags[2] = (bool) varValTable[VAR.b_GF_BOXPLOT_FULL_CheckBox3];

            if ( addlabelflags[2] )
            {
                labelValues[2] = (double)varValTable[VAR.d_GF_BOXPLOT_FULL_Value3];
                labelStrings[2] = varValTable[VAR.t_GF_BOXPLOT_FULL_Label3].ToString();
            }

            addlabelflags[3] = (bool) varValTable[VAR.b_GF_BOXPLOT_FULL_CheckBox4];

            if ( addlabelflags[3] )
            {
                labelValues[3] = (double)varValTable[VAR.d_GF_BOXPLOT_FULL_Value4];
                labelStrings[3] = varValTable[VAR.t_GF_BOXPLOT_FULL_Label4].ToString();
            }

            // The loop runs to legendNames.Length but indexes allnames and uvValArr with the same
            // j. The arrays from dal.GetData must therefore have equal lengths, or an
            // IndexOutOfRangeException is thrown.
            for ( int j = 0; j < legendNames.Length; j++ )
            {
                // Example: a legend of "Zinc" with a group value of "Well 2" gives "Zinc (Well
                // 2)". When groupByCol is -1, the two parts are joined directly with no space or
                // parentheses.
                names[j] = legendNames[j] + ( groupByCol == -1 ? "" : " (" )+ allnames[j] + ( groupByCol == -1 ? "" : ")" );
                window_name = "Box_" + names[j] ;
                                
                // Each series gets its own window, named "Box_" plus the series name, e.g.
                // "Box_Zinc (Well 2)".
                graph_handle = (Graph) WindowGenerator.GetInstance().CreateWindow( WINDOW_TYPE.GRAPH, window_name );                
                
                // A fresh GraphF is made per window and loaded with one-element arrays, so this
                // DrawBoxPlot call is given exactly one series and one legend name.
                graphf_handle = new GraphF( );

                graphf_handle.LoadYValuesArray( new object[] { uvValArr[j] } );
                graphf_handle.LoadLegendNames( new string[] { names[j] } );

                // The chart title is "Box Plot for " plus the series name. The empty string and
                // "Observed Data" fill the next two text parameters, and the label arrays are
                // passed whole.
                graphf_handle.DrawBoxPlot( graph_handle.Chart1, "Box Plot for " + names[j], "" , "Observed Data", bw_f, addlabelflags, labelStrings, labelValues ); 
                
                graph_handle.Show();
                LogMessage.LogInformation( "Box Plot was generated for " + names[j] );
            }
            
        }

        /// <summary>
        /// This handler and the Compute menu item run the same outlier routine.
        /// </summary>
        private void menuOT_Test_Click(object sender, System.EventArgs e)
        {
           
            this.OT_Test_NoNDs();
        }

        private void menuOT_Compute_Click(object sender, System.EventArgs e)
        {
           
            this.OT_Test_NoNDs();
        }

        /// <summary>
        /// Writes outlier results for every selected series into one shared Output window. The
        /// header is written once before the loop, and then menuOT_Compute_Body appends one section
        /// per series to the same formatter. The window is shown only after every section has been
        /// written.
        /// </summary>
        private void OT_Test_NoNDs()
        {
            // If the sheet is empty, the command stops with a warning before any dialog or window
            // appears.
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            ISelectedData sForm = this.GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.OUTLIER_TEST_FULL);
            // A null selection ends the command before any output window is created.
            if (sForm == null)
            {
                return;
            }

            // The window exists before the header is written, because the header and body writers
            // write into it through its formatter.
            Output oHandle = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "Outlier");

            // The Output window is driven through its IOutputFormatter interface. The cast throws
            // at run time if the created window does not implement it.
            IOutputFormatter oFormatter = (IOutputFormatter)oHandle;
            

            string fName = wioh.FileName;
            // The header receives the worksheet file name from wioh and the full varValTable,
            // ahead of any per-series output.
            statsLibOutputF.menuOT_Compute_Header(fName, oFormatter, varValTable);

            int[] xSelectedCols = sForm.GetXSelectedColIndices();

            Object[] XValues;
            string[] names;
            string[] allnames = null;
            
            string windowname = "";
            
            int groupByCol = sForm.GetGroupColVar();
            dal.GetData(xSelectedCols, groupByCol, out XValues, out names, out allnames, true);
            

            for ( int i = 0; i < XValues.Length; i++ )
            {
                double[] data = (double[])XValues[i];
                // Builds the section label by the same rule as the plot titles, e.g. "Lead (Site
                // A)" when grouped. With no group column, names[i] and allnames[i] are joined
                // directly.
                windowname = names[i] + ( groupByCol == -1 ? "" : " (" ) + allnames[i] + ( groupByCol == -1 ? "" : ")" );

                // Each series gets its own body section in the shared formatter, in selection
                // order.
                statsLibOutputF.menuOT_Compute_Body( data, windowname, oFormatter, varValTable );

            }


            // The window is shown only after all series are written, and the log entry follows.
            oHandle.Show();
            LogMessage.LogInformation("Generated results!");


        }

        /// <summary>
        /// This handler and the MQQ_FULL menu item both build the combined Q-Q chart for data
        /// without detect columns.
        /// </summary>
        private void menuG_MultiQQ_NoNDs_Click(object sender, System.EventArgs e)
        {
            this.Graphs_MultiQQ_NoNDs();
        }

        private void menuMQQ_FULL_Click(object sender, System.EventArgs e)
        {
            this.Graphs_MultiQQ_NoNDs();
        }

        /// <summary>
        /// Builds a single Q-Q chart holding every selected series. For each series,
        /// statsLibOutputF.menuMQQ_FULL returns x values, matching y values and message lines.
        /// These are stored at the series index in parallel arrays that GraphF loads together, and
        /// the series names are gathered into the chart title.
        /// </summary>
        private void Graphs_MultiQQ_NoNDs()
        {
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            ISelectedData sForm = this.GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.MQQ_FULL );
            if (sForm == null)
            {
                return;
            }
            

            // bw_f selects black-and-white drawing, and reg_f is passed to DrawQQMultiPlot as the
            // slope-line flag.
            bool bw_f = (bool) varValTable[VAR.b_MQQ_FULL_BW_FLAG];
            bool reg_f = (bool) varValTable[VAR.b_MQQ_FULL_SLOPELINE];
        
            bool multigraphs = false;

            string graphtitle = "";

            string gtitle = "Q-Q Plot for ";
            string mgtitle = "Multiple Q-Q Plots\nfor ";
            string gnametail = "";

            // The axis captions are passed to the draw call with the y caption first, then the x
            // caption.
            string y_axis = "Theoretical Quantiles (Standard Normal)";
            string x_axis = "Ordered Observations";

            string window_name;

            Object[] ScoutXValues;
            Object[] ScoutUVValues;

            double[] ScoutXValArr;
            double[] ScoutUVValArr;

            AnalysisStudy[] AS_StudyArr;
            AnalysisStudy AS_Study;

            string[] AS_MessageArr;

            Object[] XValues;
            
            string[] names;
            string[] allnames = null;
            string[] fullnames = null;

            int[] xSelectedCols = sForm.GetXSelectedColIndices();
            int groupByCol = sForm.GetGroupColVar();
            dal.GetData(xSelectedCols, groupByCol, out XValues, out names, out allnames, true);

            // These are parallel result arrays with one slot per series; slot i of each belongs to
            // fullnames[i].
            ScoutXValues = new Object[XValues.Length];
            ScoutUVValues = new Object[XValues.Length];
            AS_StudyArr = new AnalysisStudy[XValues.Length];


            fullnames = new string[XValues.Length];

            for (int i = 0; i < XValues.Length; i++)
            {
                double[] datat = (double[])XValues[i];

                fullnames[i] = names[i] + ( groupByCol == -1 ? "" : " (" ) + allnames[i] + ( groupByCol == -1 ? "" : ")" );

                // The outputs are the x and y coordinates of this series' points and the text
                // lines for its study box. All three are written by the call, and the messages are
                // read below without a null check.
                statsLibOutputF.menuMQQ_FULL(datat, varValTable,
                    out ScoutXValArr, out ScoutUVValArr,
                    out AS_MessageArr );
                
                // A null or empty x result is only reported in the log here. The loop goes on, and
                // the series is still stored and named in the title.
                if (ScoutXValArr == null || ScoutXValArr.Length == 0)
                {
                    LogMessage.LogWarning("Encountered problems with data in column: " + fullnames[i] + ". Check the data!");
                }
                                
                // Each AnalysisStudy carries the series name as its title, followed by every
                // message line in the order returned.
                AS_Study = new AnalysisStudy();
                AS_Study.AddTitle(fullnames[i]);
                for (int j = 0; j < AS_MessageArr.Length; j++)
                {
                    AS_Study.AddMessage(AS_MessageArr[j]);
                }


                ScoutXValues[i] = ScoutXValArr;
                ScoutUVValues[i] = ScoutUVValArr;
                AS_StudyArr[i] = AS_Study;

                // multigraphs turns true once a second series is reached, and a comma goes before
                // every name after the first. Example: series A and B give gnametail "A, B" and
                // the title "Multiple Q-Q Plots", a line break, then "for A, B". A single series
                // gives "Q-Q Plot for A".
                if ( i > 0 )
                {
                    multigraphs = true;
                    gnametail += ", ";
                }
                gnametail +=  fullnames[i];
                
            }

            if (multigraphs)
            {
                graphtitle = mgtitle + gnametail;
            }
            else
            {
                graphtitle = gtitle + gnametail;
            }

            // All four Load calls come before DrawQQMultiPlot, which is given only the chart and
            // the title and axis settings. The series data therefore reach it only through these
            // calls.
            GraphF graphf_handle = new GraphF();


            window_name = "MultiQQ" ;
            // One window named "MultiQQ" holds all series. It is created outside the try block, so
            // it already exists if drawing is refused.
            Graph graph_handle = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, window_name);

            graphf_handle.LoadXValuesArray(ScoutXValues);
            graphf_handle.LoadYValuesArray(ScoutUVValues);
            graphf_handle.LoadLegendNames(fullnames);
            graphf_handle.LoadASArray(AS_StudyArr);

            // A LicenseException raised while drawing or showing goes to Graph.Refused with this
            // form as owner. In that case the window is not shown by this code and no success
            // message is logged.
            try
            {
            // The combined title passes through SForm.get_Shortened_Twoline_Title before drawing;
            // the group Normal plot later passes its title unchanged.
            graphf_handle.DrawQQMultiPlot(graph_handle.Chart1, reg_f, SForm.get_Shortened_Twoline_Title(graphtitle),
                y_axis, x_axis, bw_f);
            graph_handle.Show();
            LogMessage.LogInformation("Multiple Q-Q Plot graph was generated!");
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                Graph.Refused(this, ex);
            }

            
        }
    

        /// <summary>
        /// Q-Q plots for data with detect columns. Two checks come first: the sheet must not be
        /// empty, and dal.hasDetData must succeed. The detects variant of the selection form then
        /// opens. ND_CODE from varValTable picks the renderer: 1, 2 or 3 as noted on the cases. Any
        /// other value matches no case, and nothing is drawn or logged.
        /// </summary>
        private void menuMQQ_WND_Click(object sender, System.EventArgs e)
        {
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            if (!dal.hasDetData(true))
            {
                LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }

            ISelectedData sForm = this.GetUserVariablesSelection( SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.MQQ_WND );
            if (sForm == null)
            {
                return;
            }

       
            // The code is read from varValTable as an int, and the cast throws if the entry holds
            // another type.
            int ND_CODE = (int) varValTable[VAR.i_MQQ_WND_ND_CODE];
            // The try covers all three renderers, so a LicenseException from any of them ends in
            // Graph.Refused.
            try
            {
            switch (ND_CODE)
            {
                case 1:     // Multiple Q-Q Plots : NDs not displayed
                    this.menuQQ_WND_NDL( sForm );
                            break;

                case 2:  // Multiple Q-Q Plots : NDs displayed as original value
                    this.menuQQ_WND_DL ( sForm );
                            break;

                   
                case 3:  // Multiple Q-Q Plots : NDs displayed at DL/2
                    this.menuQQ_WND_DL2 ( sForm );
                            break;
            }
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                Graph.Refused(this, ex);
            }
                        
        }

        /// <summary>
        /// Draws one combined Q-Q chart from statsLibOutputF.menuMQQ_WND_NDL, which receives each
        /// value column together with its detect column. A series whose x result is null or empty
        /// is logged and skipped. Its slots in the result arrays and in AS_StudyArr then stay null,
        /// while fullnames[i] has already been set.
        /// </summary>
        private void menuQQ_WND_NDL( ISelectedData selectedData )
        {
            bool bw_f = (bool) varValTable[VAR.b_MQQ_WND_BW_FLAG];
            bool reg_f = (bool) varValTable[VAR.b_MQQ_WND_SLOPELINE];

            bool multigraphs = false;

            string graphtitle = "";

            string gtitle = "Q-Q Plot (NDs not Displayed) for ";
            string mgtitle = "Multiple Q-Q Plots (NDs not Displayed)\nfor ";
            string gnametail = "";

            string y_axis = "Theoretical Quantiles (Standard Normal)";
            string x_axis = "Ordered Observations";   
        

            Object[] ScoutXValues;
            Object[] ScoutUVValues;

            double[] ScoutXValArr;
            double[] ScoutUVValArr;

            AnalysisStudy[] AS_StudyArr;
            AnalysisStudy AS_Study;

            string[] AS_MessageArr;


            Object[] XValues;
            Object[] DXValues;

            string[] names;
            string[] allnames = null;
            string[] fullnames = null;

            int[] xSelectedCols = selectedData.GetXSelectedColIndices();
            int[] dSelectedCols = selectedData.GetDetectColIndices();
            int groupByCol = selectedData.GetGroupColVar();
            // This overload returns value and detect data side by side: DXValues[i] is the detect
            // column that belongs to XValues[i].
            dal.GetData(xSelectedCols, dSelectedCols, groupByCol, out XValues, out DXValues, out names, out allnames, true);

            ScoutXValues = new Object[XValues.Length];
            ScoutUVValues = new Object[XValues.Length];
            AS_StudyArr = new AnalysisStudy[XValues.Length];

            fullnames = new string[XValues.Length];

            for (int i = 0; i < XValues.Length ; i++)
            {
                double[] datat = (double[])XValues[i];
                double[] ddata = (double[])DXValues[i];

                fullnames[i] = names[i] + ( groupByCol == -1 ? "" : " (" ) + allnames[i] + ( groupByCol == -1 ? "" : ")" );

                statsLibOutputF.menuMQQ_WND_NDL(datat, ddata, varValTable,
                    out ScoutXValArr, out ScoutUVValArr,
                    out AS_MessageArr );

                 // continue skips the study, the stored arrays and the title step for this series;
                 // the remaining series are still processed and drawn.
                 if (ScoutXValArr == null || ScoutXValArr.Length == 0)
                {
                    // error encountered! Continue with the next
                    LogMessage.LogWarning("Encountered problems with data in column: " + fullnames[i] + ". Check the data!");

                    continue;
                 }

                
                AS_Study = new AnalysisStudy();
                AS_Study.AddTitle(fullnames[i]);
                for (int j = 0; j < AS_MessageArr.Length; j++)
                {
                    AS_Study.AddMessage(AS_MessageArr[j]);
                }

                ScoutXValues[i] = ScoutXValArr;
                ScoutUVValues[i] = ScoutUVValArr;
                AS_StudyArr[i] = AS_Study;

                // The separator test uses the loop index, not a count of stored series, so it
                // depends on each series' position in the selection.
                if (i > 0)
                {
                    multigraphs = true;
                    gnametail += ", ";
                }
                gnametail += fullnames[i];

            }

            if (multigraphs)
            {
                graphtitle = mgtitle + gnametail;
            }
            else
            {
                graphtitle = gtitle + gnametail;
            }

            // The window name "MultiQQ_No_NDs" is fixed, shared by every run of this variant.
            string window_name = "MultiQQ_No_NDs" ;
            Graph graph_handle = (Graph) WindowGenerator.GetInstance().CreateWindow( WINDOW_TYPE.GRAPH, window_name );            
         
           
            GraphF graphf_handle = new GraphF();

            graphf_handle.LoadXValuesArray(ScoutXValues);
            graphf_handle.LoadYValuesArray(ScoutUVValues);
            graphf_handle.LoadLegendNames( fullnames );
            graphf_handle.LoadASArray(AS_StudyArr);

            graphf_handle.DrawQQMultiPlot(graph_handle.Chart1, reg_f, SForm.get_Shortened_Twoline_Title(graphtitle),
                y_axis, x_axis, bw_f);
            graph_handle.Show();
            LogMessage.LogInformation( "Multiple Q-Q Plot Graph without NDs Displayed was generated!" );
            
        }

        /// <summary>
        /// Works like the variant that hides NDs, but menuMQQ_WND_DL also returns ScoutDXYValArr,
        /// which is loaded with LoadDXYValuesArray and drawn by DrawQQMultiPlotDetects. A failed
        /// series ends the whole method: no window is created, and any series already computed are
        /// dropped.
        /// </summary>
        private void menuQQ_WND_DL( ISelectedData selectedData )
        {
            bool bw_f = (bool) varValTable[VAR.b_MQQ_WND_BW_FLAG];
            bool reg_f = (bool) varValTable[VAR.b_MQQ_WND_SLOPELINE];

            bool multigraphs = false;

            string graphtitle  = "";

            string gtitle  = "Q-Q Plot with NDs for ";
            string mgtitle = "Multiple Q-Q Plots with NDs\nfor ";
            string gnametail = "";

            string y_axis = "Theoretical Quantiles (Standard Normal)";
            string x_axis = "Ordered Observations";
        

            Object[] ScoutXValues;
            Object[] ScoutUVValues;
            Object[] ScoutDXYValues;

            double[] ScoutXValArr;
            double[] ScoutUVValArr;
            double[] ScoutDXYValArr;

            AnalysisStudy[] AS_StudyArr;
            AnalysisStudy AS_Study;

            string[] AS_MessageArr;

            Object[] XValues;
            Object[] DXValues;

            string[] names;
            string[] allnames = null;
            string[] fullnames = null;

            int[] xSelectedCols = selectedData.GetXSelectedColIndices();
            int[] dSelectedCols = selectedData.GetDetectColIndices();
            int groupByCol = selectedData.GetGroupColVar();
            dal.GetData( xSelectedCols, dSelectedCols, groupByCol, out XValues, out DXValues, out names, out allnames, true );

            ScoutXValues = new Object[XValues.Length];
            ScoutUVValues = new Object[XValues.Length];
            ScoutDXYValues = new Object[XValues.Length];
            AS_StudyArr = new AnalysisStudy[XValues.Length];

            fullnames = new string[XValues.Length];

            for (int i = 0; i < XValues.Length; i++)
            {
                double[] datat = (double[])XValues[i];
                double[] ddata = (double[])DXValues[i]; 

                
                fullnames[i] = names[i] + ( groupByCol == -1 ? "" : " (" ) + allnames[i] + ( groupByCol == -1 ? "" : ")" );

                statsLibOutputF.menuMQQ_WND_DL(datat, ddata, varValTable,
                    out ScoutXValArr, out ScoutUVValArr,
                    out ScoutDXYValArr, out AS_MessageArr);

                // The return here means one bad column suppresses the entire chart, and only this
                // warning is logged.
                if (ScoutXValArr == null || ScoutXValArr.Length == 0)
                {
                    LogMessage.LogWarning("Encountered problems with data in column: " + fullnames[i] + ". Check the data!");
                    return;
                 }

               
                AS_Study = new AnalysisStudy();
                AS_Study.AddTitle(fullnames[i]);
                for (int j = 0; j < AS_MessageArr.Length; j++)
                {
                    AS_Study.AddMessage(AS_MessageArr[j]);
                }

                ScoutXValues[i] = ScoutXValArr;
                ScoutUVValues[i] = ScoutUVValArr;
                // The detect-point result is kept in a third parallel array at the same index as
                // the x and y results.
                ScoutDXYValues[i] = ScoutDXYValArr;

                AS_StudyArr[i] = AS_Study;

                if (i > 0)
                {
                    multigraphs = true;
                    gnametail += ", ";
                }
                gnametail += fullnames[i];

            }

            if (multigraphs)
            {
                graphtitle = mgtitle + gnametail;
            }
            else
            {
                graphtitle = gtitle + gnametail;
            }

            string window_name = "MultiQQ_with_NDs" ;
            Graph graph_handle = (Graph) WindowGenerator.GetInstance().CreateWindow( WINDOW_TYPE.GRAPH, window_name );
            
            GraphF graphf_handle = new GraphF();

            graphf_handle.LoadXValuesArray(ScoutXValues);
            graphf_handle.LoadYValuesArray(ScoutUVValues);
            // The detect-point array is loaded alongside x and y, and the draw call is
            // DrawQQMultiPlotDetects rather than DrawQQMultiPlot.
            graphf_handle.LoadDXYValuesArray(ScoutDXYValues);
            graphf_handle.LoadLegendNames(fullnames);
            graphf_handle.LoadASArray(AS_StudyArr);

            graphf_handle.DrawQQMultiPlotDetects(graph_handle.Chart1, reg_f, SForm.get_Shortened_Twoline_Title(graphtitle),
                y_axis, x_axis, bw_f);
            graph_handle.Show();
            LogMessage.LogInformation( "Multiple Q-Q Plot Graph with NDs displayed as Original Value was generated!" );

            
        }


        /// <summary>
        /// Follows the same flow as the original-value variant, with menuMQQ_WND_DL2 as the
        /// computation and its own titles. A failed series is only logged here: the loop continues,
        /// stores whatever the call returned and adds the name to the title.
        /// </summary>
        private void menuQQ_WND_DL2( ISelectedData selectedData )
        {
            bool bw_f = (bool) varValTable[VAR.b_MQQ_WND_BW_FLAG];
            bool reg_f = (bool) varValTable[VAR.b_MQQ_WND_SLOPELINE];

            bool multigraphs = false;

            string graphtitle  = "";

            string gtitle  = "Q-Q Plot with NDs at DL/2 for ";
            string mgtitle = "Multiple Q-Q Plots with NDs at DL/2\nfor ";
            string gnametail = "";

            string y_axis = "Theoretical Quantiles (Standard Normal)";
            string x_axis = "Ordered Observations";
        

            Object[] ScoutXValues;
            Object[] ScoutUVValues;
            Object[] ScoutDXYValues;

            double[] ScoutXValArr;
            double[] ScoutUVValArr;
            double[] ScoutDXYValArr;
            
            AnalysisStudy[] AS_StudyArr;
            AnalysisStudy AS_Study;

            string[] AS_MessageArr;

            Object[] XValues;
            Object[] DXValues;

            string[] names;
            string[] allnames = null;
            string[] fullnames = null;
            
            int[] xSelectedCols = selectedData.GetXSelectedColIndices();
            int[] dSelectedCols = selectedData.GetDetectColIndices();
            int groupByCol = selectedData.GetGroupColVar();
            dal.GetData(xSelectedCols, dSelectedCols, groupByCol, out XValues, out DXValues, out names, out allnames, true);

            ScoutXValues = new Object[XValues.Length];
            ScoutUVValues = new Object[XValues.Length];
            ScoutDXYValues = new Object[XValues.Length];
            AS_StudyArr = new AnalysisStudy[XValues.Length];

            fullnames = new string[XValues.Length];

            for (int i = 0; i < XValues.Length ; i++)
            {
                double[] datat = (double[])XValues[i];
                double[] ddata = (double[])DXValues[i]; 
              

                fullnames[i] = names[i] + ( groupByCol == -1 ? "" : " (" ) + allnames[i] + ( groupByCol == -1 ? "" : ")" );

                statsLibOutputF.menuMQQ_WND_DL2(datat, ddata, varValTable,
                    out ScoutXValArr, out ScoutUVValArr,
                    out ScoutDXYValArr, out AS_MessageArr);
                // The warning does not stop the loop; the AnalysisStudy below is still built from
                // AS_MessageArr.
                if (ScoutXValArr == null || ScoutXValArr.Length == 0)
                {
                    LogMessage.LogWarning("Encountered problems with data in column: " + fullnames[i] + ". Check the data!");
                }

             
                AS_Study = new AnalysisStudy();
                AS_Study.AddTitle(fullnames[i]);
                for (int j = 0; j < AS_MessageArr.Length; j++)
                {
                    AS_Study.AddMessage(AS_MessageArr[j]);
                }

                ScoutXValues[i] = ScoutXValArr;
                ScoutUVValues[i] = ScoutUVValArr;
                ScoutDXYValues[i] = ScoutDXYValArr;

                AS_StudyArr[i] = AS_Study;

                if (i > 0)
                {
                    multigraphs = true;
                    gnametail += ", ";
                }
                gnametail +=  fullnames[i];
            }

            if (multigraphs)
            {
                graphtitle = mgtitle + gnametail;
            }
            else
            {
                graphtitle = gtitle + gnametail;
            }
                    		
			// The window name "MultiQQ_with_DL2" is passed as a literal here rather than through a
			// local.
			Graph graph_handle = (Graph) WindowGenerator.GetInstance().CreateWindow( WINDOW_TYPE.GRAPH, "MultiQQ_with_DL2" );
            
            GraphF graphf_handle = new GraphF();

            graphf_handle.LoadXValuesArray(ScoutXValues);
            graphf_handle.LoadYValuesArray(ScoutUVValues);
            graphf_handle.LoadDXYValuesArray(ScoutDXYValues);
            graphf_handle.LoadLegendNames(fullnames);
            graphf_handle.LoadASArray(AS_StudyArr);

            graphf_handle.DrawQQMultiPlotDetects(graph_handle.Chart1, reg_f, SForm.get_Shortened_Twoline_Title(graphtitle),
                     y_axis, x_axis, bw_f);
            graph_handle.Show();
            LogMessage.LogInformation( "Multiple Q-Q Plot Graph with NDs displayed as half of the Original Value was generated!" );


        }


        /// <summary>
        /// Creates the Variable Selection Form. The 'guiType' specifies which type of selection form is to be created. Each selection
        /// form type also has specific GUI elements, data type and attribute filtering (which should be done in the DAL), and
        /// some other attributes which are specific for type of statistical methods the form is designed for.
        /// </summary>
        /// <param name="selectionFormType">Base Form for selection. Different Forms can be inherited from the base form</param>
        public ISelectedData GetUserVariablesSelection(SELECTION_FORM selectionFormType, GUITYPE guiType)
        {
            // Only the form that matches selectionFormType is ever constructed, and the other
            // locals stay null.
            VariableSelectionForm vsform = null;
            VariableRegressionForm vrform = null;
            VariableMannKendallForm vmkform = null;
            VariableTimeSeriesForm vtform = null;
            VariableXYForm vxyform = null;
            SingleVariableSelectionForm svsform = null;
            GroupRequiredVariableSelectionForm gsvform = null;
            BackAocSelectionForm bacAocform = null;


            // A new DataCache wrapping dal is made on each call and given to whichever form is
            // shown.
            IDataCache dataCache = new DataCache(dal);
            ISelectedData selectedData = null;

            // Every case follows the same sequence: construct, LoadData, modal ShowDialog, then
            // GetSelectedData read after the dialog returns and before Close. Callers in this file
            // treat a null result as "no selection" and stop.
            switch (selectionFormType)
            {
                case SELECTION_FORM.VAR_SELECT_FORM:
                    vsform = new VariableSelectionForm(productName, "Select Variables", guiType, false );
                    vsform.LoadData(dataCache);                    
                    vsform.ShowDialog();
                    selectedData = vsform.GetSelectedData();
                    vsform.Close();
                    break;
                case SELECTION_FORM.VAR_SELECT_DETECTS_FORM:
                    // The detects cases differ from their plain counterparts only in the true
                    // passed as the last constructor argument.
                    vsform = new VariableSelectionForm(productName, "Select Variables", guiType, true );
                    vsform.LoadData(dataCache);                    
                    vsform.ShowDialog();
                    selectedData = vsform.GetSelectedData();
                    vsform.Close();
                    break;
                case SELECTION_FORM.SINGLE_VAR_SELECT_FORM:
                    svsform = new SingleVariableSelectionForm(productName, "Select Variable", guiType, false );
                    svsform.LoadData(dataCache);
                    svsform.ShowDialog();
                    selectedData = svsform.GetSelectedData();
                    svsform.Close();
                    break;
                case SELECTION_FORM.SINGLE_VAR_SELECT_DETECTS_FORM:
                    svsform = new SingleVariableSelectionForm(productName, "Select Variable", guiType, true );
                    svsform.LoadData(dataCache);
                    svsform.ShowDialog();
                    selectedData = svsform.GetSelectedData();
                    svsform.Close();
                    break;
                case SELECTION_FORM.VAR_SELECT_REGRESSION_DATA_FORM:
                    // The regression, time-series, X-Y, Mann-Kendall and group-required forms take
                    // no such flag; some of them also take no title string.
                    vrform = new VariableRegressionForm(productName, "Select Variables", guiType );
                    vrform.LoadData(dataCache);
                    vrform.ShowDialog();
                    selectedData = vrform.GetSelectedData();
                    vrform.Close();
                    break;
                case SELECTION_FORM.VAR_TREND_TEST_TIME_SERIES:
                    vtform = new VariableTimeSeriesForm(productName, guiType);
                    vtform.LoadData(dataCache);
                    vtform.ShowDialog();
                    selectedData = vtform.GetSelectedData();
                    vtform.Close();
                    break;
                case SELECTION_FORM.VAR_X_Y_FORM:
                    vxyform = new VariableXYForm(productName, guiType);
                    vxyform.LoadData(dataCache);
                    vxyform.ShowDialog();
                    selectedData = vxyform.GetSelectedData();
                    vxyform.Close();
                    break;
                case SELECTION_FORM.VAR_TREND_TEST_MANN_KENDALL:
                    vmkform = new VariableMannKendallForm(productName, guiType);
                    vmkform.LoadData(dataCache);
                    vmkform.ShowDialog();
                    selectedData = vmkform.GetSelectedData();
                    vmkform.Close();
                    break;
                case SELECTION_FORM.GROUP_REQUIRED_VAR_SELECT_DATA_FORM:
                    gsvform = new GroupRequiredVariableSelectionForm(productName,  guiType);
                    gsvform.LoadData(dataCache);
                    gsvform.ShowDialog();
                    selectedData = gsvform.GetSelectedData();
                    gsvform.Close();
                    break;
                case SELECTION_FORM.BAC_AOC_SELECT_FORM:
                    bacAocform = new BackAocSelectionForm(productName, "Select Variables", guiType, false);
                    bacAocform.LoadData(dataCache);
                    bacAocform.ShowDialog();
                    selectedData = bacAocform.GetSelectedData();
                    bacAocform.Close();
                    break;
                case SELECTION_FORM.BAC_AOC_SELECT_DETECTS_FORM:
                    bacAocform = new BackAocSelectionForm(productName, "Select Variables", guiType, true);
                    bacAocform.LoadData(dataCache);
                    bacAocform.ShowDialog();
                    selectedData = bacAocform.GetSelectedData();
                    bacAocform.Close();
                    break;
                // An unlisted form type throws an Exception instead of returning null, so callers
                // see an error rather than a cancelled selection.
                default:
                    throw new Exception("Selection Form Type not recognized!");
            }

            
            return selectedData;
        }


        /// <summary>
        /// Normal Q-Q plot using Gamma ROS estimates. After the empty-sheet check, the
        /// detect-column check and the detects selection form, b_GOF_WND_GROS_NORMAL_GRP_FLAG
        /// decides the layout. True gives one combined chart, and false gives one window per
        /// series. A LicenseException from either path is passed to Graph.Refused.
        /// </summary>
        private void menuGOF_WND_GROS_Normal_Click(object sender, System.EventArgs e)
        {

            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            if (!dal.hasDetData(true))
            {
                LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }

            ISelectedData sForm = this.GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.GOF_WND_GROS_Normal);
            if (sForm == null)
            {
                return;
            }

            bool grp_f = (bool)varValTable[VAR.b_GOF_WND_GROS_NORMAL_GRP_FLAG];

            try
            {
            if (grp_f)   // Group = 1
            {
                this.menuGOF_WND_GROS_Normal_Group( sForm );
            }
            else
            {
                this.menuGOF_WND_GROS_Normal_Individual( sForm );
            }
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                Graph.Refused(this, ex);
            }

        }

        /// <summary>
        /// Both Normal variants call statsLibOutputF.menuGOF_WND_GROS_Normal; this one puts every
        /// series on one chart in a window named "NormQQ_Group". The failure check comes before the
        /// title step, so a skipped series adds no name to gnametail. The comma test still uses the
        /// index i.
        /// </summary>
        private void menuGOF_WND_GROS_Normal_Group(ISelectedData selectedData)
        {

            bool bw_f = (bool)varValTable[VAR.b_GOF_WND_GROS_NORMAL_BW_FLAG];
            bool reg_f = (bool)varValTable[VAR.b_GOF_WND_GROS_NORMAL_REGRESS_LINE];

            bool multigraphs = false;

            string graphtitle  = ""; 
            string gtitle  = "Normal Q-Q Plot using Gamma ROS Estimates for ";
            string mgtitle = "Normal Q-Q Plots using Gamma ROS Estimates\nfor ";
            string gnametail = "";

            string y_axis = "Theoretical Quantiles (Standard Normal)";
            string x_axis = "Ordered Observations";


            Object[] ScoutXValues;
            Object[] ScoutUVValues;
            Object[] ScoutDXYValues;

            double[] ScoutXValArr;
            double[] ScoutUVValArr;
            double[] ScoutDXYValArr;

            AnalysisStudy[] AS_StudyArr;
            AnalysisStudy AS_Study;

            string[] AS_MessageArr;

            Object[] XValues;
            Object[] DXValues;

            string[] names;
            string[] allnames = null;
            string[] fullnames = null;

            int[] xSelectedCols = selectedData.GetXSelectedColIndices();
            int[] dSelectedCols = selectedData.GetDetectColIndices();
            int groupByCol = selectedData.GetGroupColVar();
            dal.GetData(xSelectedCols, dSelectedCols, groupByCol, out XValues, out DXValues, out names, out allnames, true);

            ScoutXValues = new Object[XValues.Length];
            ScoutUVValues = new Object[XValues.Length];
            ScoutDXYValues = new Object[XValues.Length];
            AS_StudyArr = new AnalysisStudy[XValues.Length];

            fullnames = new string[XValues.Length];

            for (int i = 0; i < XValues.Length; i++)
            {
                double[] datat = (double[])XValues[i];
                double[] ddata = (double[])DXValues[i];

                fullnames[i] =  names[i] + ( groupByCol == -1 ? "" : " (" ) + allnames[i] + ( groupByCol == -1 ? "" : ")" );

                statsLibOutputF.menuGOF_WND_GROS_Normal(datat, ddata, varValTable,
                    out ScoutXValArr, out ScoutUVValArr,
                    out ScoutDXYValArr, out AS_MessageArr);
                
                if (ScoutXValArr == null || ScoutXValArr.Length == 0)
                {
                    LogMessage.LogWarning("Encountered problems with data in column: " + fullnames[i] + ". Check the data!");
                    // A skipped series leaves null in every result slot at index i, but its name
                    // stays in fullnames, which is loaded as the legend names.
                    continue;
                }


                if (i > 0)
                {
                    multigraphs = true;
                    gnametail += ", ";
                }
                gnametail += fullnames[i];

                
                AS_Study = new AnalysisStudy();
                AS_Study.AddTitle(fullnames[i]);
                for (int j = 0; j < AS_MessageArr.Length; j++)
                {
                    AS_Study.AddMessage(AS_MessageArr[j]);
                }


                ScoutXValues[i] = ScoutXValArr;
                ScoutUVValues[i] = ScoutUVValArr;
                ScoutDXYValues[i] = ScoutDXYValArr;
                AS_StudyArr[i] = AS_Study;
            }

            if (multigraphs)
            {
                graphtitle =  mgtitle + gnametail;
            }
            else
            {
                graphtitle =  gtitle + gnametail;
            }

            string window_name = "NormQQ_Group" ;
            Graph graph_handle = (Graph) WindowGenerator.GetInstance().CreateWindow( WINDOW_TYPE.GRAPH, window_name );
           
            GraphF graphf_handle = new GraphF();

            graphf_handle.LoadXValuesArray(ScoutXValues);
            graphf_handle.LoadYValuesArray(ScoutUVValues);
            graphf_handle.LoadDXYValuesArray(ScoutDXYValues);
            graphf_handle.LoadLegendNames(fullnames);
            graphf_handle.LoadASArray(AS_StudyArr);

            // DrawQQPlotDetects takes the title, then the y and x captions, then reg_f and bw_f,
            // an order different from DrawQQMultiPlot. Here the title is passed as built, without
            // the shortening call.
            graphf_handle.DrawQQPlotDetects(graph_handle.Chart1, graphtitle, y_axis, x_axis, reg_f, bw_f);
            graph_handle.Show();
            LogMessage.LogInformation( "Normal Q-Q Plot Graph for Group using Gamma ROS Estimates was generated!" );
            

        }

        /// <summary>
        /// Opens one window per successful series, named "NormQQ_" plus its full name. Results are
        /// still collected into full-length arrays, but each GraphF is loaded with one-element
        /// arrays holding only slot i, so each chart shows a single series.
        /// </summary>
        private void menuGOF_WND_GROS_Normal_Individual(ISelectedData selectedData)
        {

            bool bw_f = (bool) varValTable[VAR.b_GOF_WND_GROS_NORMAL_BW_FLAG];
            bool reg_f = (bool)varValTable[VAR.b_GOF_WND_GROS_NORMAL_REGRESS_LINE];

            
         
            string window_name;

            string graphtitle;

            string gtitle  = "Normal Q-Q Plot for ";
            string gnametail = "";
            string gnametailfixed = "\nStatistics using Gamma ROS Estimates";
          
            string y_axis = "Theoretical Quantiles (Standard Normal)";
            string x_axis = "Ordered Observations";


            Object[] ScoutXValues;
            Object[] ScoutUVValues;
            Object[] ScoutDXYValues;

            double[] ScoutXValArr;
            double[] ScoutUVValArr;
            double[] ScoutDXYValArr;

            AnalysisStudy[] AS_StudyArr;
            AnalysisStudy AS_Study;

            string[] AS_MessageArr;

            Object[] XValues;
            Object[] DXValues;

            string[] names;
            string[] allnames = null;
            string[] fullnames = null;

            int[] xSelectedCols = selectedData.GetXSelectedColIndices();
            int[] dSelectedCols = selectedData.GetDetectColIndices();
            int groupByCol = selectedData.GetGroupColVar();
            dal.GetData(xSelectedCols, dSelectedCols, groupByCol, out XValues, out DXValues, out names, out allnames, true);
            
            ScoutXValues = new Object[XValues.Length];
            ScoutUVValues = new Object[XValues.Length];
            ScoutDXYValues = new Object[XValues.Length];
            AS_StudyArr = new AnalysisStudy[XValues.Length];

            fullnames = new string[XValues.Length];

            for (int i = 0; i < XValues.Length ; i++)
            {
                double[] datat = (double[])XValues[i];
                double[] ddata = (double[])DXValues[i]; 

                
                fullnames[i] =  names[i] + ( groupByCol == -1 ? "" : " (" ) + allnames[i] + ( groupByCol == -1 ? "" : ")" );

                statsLibOutputF.menuGOF_WND_GROS_Normal(datat, ddata, varValTable,
                    out ScoutXValArr, out ScoutUVValArr,
                    out ScoutDXYValArr, out AS_MessageArr);

                if (ScoutXValArr == null || ScoutXValArr.Length == 0)
                {
                    LogMessage.LogWarning("Encountered problems with data in column: " + fullnames[i] + ". Check the data!");
                    // A failed series opens no window, and the later series still get theirs.
                    continue;

                }

               
                AS_Study = new AnalysisStudy();
                AS_Study.AddTitle(fullnames[i]);
                for (int j = 0; j < AS_MessageArr.Length; j++)
                {
                    AS_Study.AddMessage(AS_MessageArr[j]);
                }

                ScoutXValues[i] = ScoutXValArr;
                ScoutUVValues[i] = ScoutUVValArr;
                ScoutDXYValues[i] = ScoutDXYValArr;
                AS_StudyArr[i] = AS_Study;
                // Each window name includes the series name, so each successful series gets its
                // own name, e.g. "NormQQ_Lead (Site A)".
                window_name = "NormQQ_" + fullnames[i];
                                
                Graph graph_handle = (Graph) WindowGenerator.GetInstance().CreateWindow( WINDOW_TYPE.GRAPH, window_name );
               
                GraphF graphf_handle = new GraphF();

                // Wrapping slot i in new one-element arrays keeps each window independent of the
                // other series in the full arrays.
                graphf_handle.LoadXValuesArray(new object[] { ScoutXValues[i] });
                graphf_handle.LoadYValuesArray(new object[] { ScoutUVValues[i] });
                graphf_handle.LoadDXYValuesArray(new object[] { ScoutDXYValues[i] });
                graphf_handle.LoadLegendNames(new string[] { fullnames[i] });
                graphf_handle.LoadASArray(new AnalysisStudy[] { AS_StudyArr[i] });

                // gnametail is overwritten on each pass rather than appended, because each window
                // names only its own series.
                gnametail =  fullnames[i];

                // Example: series "Zinc" gives "Normal Q-Q Plot for Zinc", then a line break and
                // "Statistics using Gamma ROS Estimates".
                graphtitle = gtitle + gnametail + gnametailfixed;
                graphf_handle.DrawQQPlotDetects(graph_handle.Chart1, graphtitle, y_axis, x_axis, reg_f, bw_f );
                graph_handle.Show();
                LogMessage.LogInformation( "Normal Q-Q Plot graph for " + gnametail + " using Gamma ROS Estimates was generated!" ); 

            }

        }
        
        /// <summary>
        /// Gamma counterpart of the Normal handler. It checks that the sheet is not empty, then
        /// shows the detects selection form and returns if nothing is selected.
        /// b_GOF_WND_GROS_GAMMA_GRP_FLAG then routes the selection to the group or the per-series
        /// Gamma routine, inside a LicenseException catch that calls Graph.Refused.
        /// </summary>
        private void menuGOF_WND_GROS_Gamma_Click(object sender, System.EventArgs e)
        {

            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            ISelectedData sForm = this.GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.GOF_WND_GROS_Gamma);
            if (sForm == null)
            {
                return;
            }

            // True routes to the group routine and false to the per-series one, as in the Normal
            // handler.
            bool grp_f = (bool)varValTable[VAR.b_GOF_WND_GROS_GAMMA_GRP_FLAG];

            try
            {
            if (grp_f)   // Group = 1
            {
                this.menuGOF_WND_GROS_Gamma_Group( sForm );
            }
            else
            {
                this.menuGOF_WND_GROS_Gamma_Individual( sForm );
            }
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                Graph.Refused(this, ex);
            }

        }

    }
}
