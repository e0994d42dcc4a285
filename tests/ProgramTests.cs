/*
 * Tests the program through one shared main window that runs its own message loop on a separate
 * STA thread. Every step is handed to that thread by Ui through Invoke, and any dialog a step
 * opens is answered by timers ticking on the same thread. Most helpers reach private fields and
 * event handlers by reflection. They type cells into the spread grid, read output rows back, and
 * store options in the VarValTable that VarValTable.CreateInstance returns. That table keeps its
 * values from one test to the next. Ui must run before any helper that reads main.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using BlockA;
using FarPoint.Win.Spread;
using Xunit;

namespace CyriRel.Tests
{
    /// <summary>
    /// The program's main window, worksheets, output windows and sample-size jobs, driven the way
    /// CyriRelForm and WindowGenerator join them. One main window serves every test.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Null until the first Ui call sets it, then kept for the rest of the run. LastOutput,
        /// Shown, GraphMadeBy and the other helpers that read it must run inside or after a Ui
        /// call.
        /// </summary>
        internal static CyriRelForm main;

        /// <summary>
        /// Runs a step on the main window's own thread, inside its message loop, as a menu click
        /// would; an exception or failed assertion in the step is thrown again here.
        /// </summary>
        internal static void Ui(Action step)
        {
            // Only the first call, while main is still null, starts the window; later calls go
            // straight to the Invoke below.
            if (main == null)
            {
                Exception failed = null;
                CyriRelForm shown = null;
                // Application.Run gives the form a message loop on this thread. An exception
                // thrown while the form is built or run is kept in failed so the waiting loop can
                // stop early.
                Thread ui = new Thread(() =>
                {
                    try
                    {
                        CyriRelForm form = new CyriRelForm();
                        // Set from the Shown event rather than after the constructor, so the wait
                        // below ends only once the window is actually on screen.
                        form.Shown += delegate { shown = form; };
                        Application.Run(form);
                    }
                    catch (Exception e) { failed = e; }
                });
                // Windows Forms needs a single-threaded apartment for the clipboard and for modal
                // dialogs, and the paste test uses Clipboard.SetText on this thread.
                ui.SetApartmentState(ApartmentState.STA);
                // A background thread does not keep the test process alive once the tests finish.
                ui.IsBackground = true;
                ui.Start();
                // Waits at most 3000 × 20 ms = 60 s, stopping early when the window has shown or
                // its thread has failed.
                for (int i = 0; i < 3000 && shown == null && failed == null; i++)
                    Thread.Sleep(20);
                // failed becomes the inner exception; it is null when the wait simply timed out.
                if (shown == null)
                    throw new Exception("The main window did not open", failed);
                main = shown;
                // LoadDlls closes the splash from its worker thread through Invoke.
                for (int i = 0; i < 500 && (string)main.Invoke((Func<string>)(() => main.statusBar1.Text)) != "Done."; i++)
                    Thread.Sleep(20);
            }
            Exception error = null;
            // Invoke is synchronous, so Ui returns only when the step has finished. Modal dialogs
            // the step opens run nested message loops, and the answering timers, created on this
            // same thread, tick inside those loops.
            main.Invoke((MethodInvoker)delegate
            {
                // Catching inside the delegate keeps the original exception object, so it can be
                // rethrown below as it was.
                try { step(); }
                catch (Exception e) { error = e; }
            });
            // ExceptionDispatchInfo keeps the original stack trace, so a failed assertion is
            // reported at its own line.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Runs a step and returns the last graph window that it made: a graph that the chart engine
        /// refuses is taken out of the main window again, so only its making shows it.
        /// </summary>
        internal static Graph GraphMadeBy(Action step)
        {
            Graph made = null;
            // MDI children of every kind pass through ControlAdded. The as-cast with ?? keeps the
            // last Graph and ignores worksheets and outputs, so the result is null if no graph was
            // added.
            ControlEventHandler added = (s, e) => made = e.Control as Graph ?? made;
            MdiClient client = main.Controls.OfType<MdiClient>().Single();
            client.ControlAdded += added;
            try { step(); }
            finally { client.ControlAdded -= added; }
            return made;
        }

        /// <summary>
        /// The item that the main window's menu bar shows under the path: at each step the first shown
        /// item whose text starts so (mnemonics ignored).
        /// </summary>
        internal static MenuItem Shown(params string[] path)
        {
            // Reads the non-public ActiveMenu property of Form by reflection, the menu the main
            // window currently has in effect.
            Menu m = (Menu)typeof(Form).GetProperty("ActiveMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main, null);
            // Each path element narrows the search one level. First throws when no visible item
            // matches, which fails the test. Removing "&" lets "File" match "&File".
            foreach (string text in path)
                m = m.MenuItems.Cast<MenuItem>().First(i => i.Visible && i.Text.Replace("&", "").StartsWith(text));
            // The path needs at least one element; with none, m is still the menu bar and the cast
            // fails.
            return (MenuItem)m;
        }

        internal static string[] ShownUnder(params string[] path)
        {
            // The returned texts keep their "&" mnemonic markers, unlike the lookup in Shown.
            return Shown(path).MenuItems.Cast<MenuItem>().Where(i => i.Visible).Select(i => i.Text).ToArray();
        }

        /// <summary>Clicks the shown item as a user can: only while it is enabled.</summary>
        internal static void ClickShown(params string[] path)
        {
            MenuItem item = Shown(path);
            // The message names the whole path, for example "File > Save is greyed".
            Assert.True(item.Enabled, string.Join(" > ", path) + " is greyed");
            item.PerformClick();
        }

        /// <summary>Answers the next file dialog: the path typed into its name box, then Open or Save.</summary>
        internal static System.Windows.Forms.Timer AnswerFile(string path)
        {
            // File dialogs show here as forms whose type name is DialogForm. Callers dispose the
            // returned timer with using, so an answer that was never needed is dropped.
            return JobsTrendTests.Answer(f => f.GetType().Name == "DialogForm", f =>
            {
                // The focused control is taken to be the file-name box, and the accept button is
                // Open or Save.
                f.ActiveControl.Text = path;
                ((Button)f.AcceptButton).PerformClick();
            });
        }

        internal static object Field(object o, string name)
        {
            // Looks only for non-public instance fields. A wrong name makes GetField return null,
            // and the call then throws NullReferenceException.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        internal static void Click(object o, string handler)
        {
            // Calls the handler as a click would, with a null sender and EventArgs.Empty. It must
            // be a non-public instance method taking an object and an EventArgs.
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        internal static string Temp(string name)
        {
            // The Guid makes each path unique, so runs never share files. Only the path is built;
            // no file is created.
            return Path.Combine(Path.GetTempPath(), "cyrirel_" + Guid.NewGuid().ToString("N") + "_" + name);
        }

        internal static Worksheet NewWorksheet(string name)
        {
            // The generator shifts a name that is already taken to a letter suffix, as the naming
            // test below checks. Show puts the window on screen and into the navigation list.
            Worksheet ws = (Worksheet)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.WORKSHEET, name);
            ws.Show();
            return ws;
        }

        /// <summary>Types a column: its name in the second header row, then its values.</summary>
        internal static void Type(Worksheet ws, int col, string name, params string[] cells)
        {
            SheetView sheet = ((FpSpread)Field(ws, "fpSpread1")).Sheets[0];
            // Cells are set by Text, so the grid parses them as if typed: "2" reads back as 2.0.
            sheet.ColumnHeader.Cells[1, col].Text = name;
            for (int r = 0; r < cells.Length; r++)
                sheet.Cells[r, col].Text = cells[r];
        }

        internal static void AssertData(Worksheet ws, string[] names, double[][] columns)
        {
            IDataAccessLayer dal = (IDataAccessLayer)Field(ws, "dal");
            // The same column indices feed both the name check and the data read, so names and
            // columns line up.
            int[] cols = dal.NEColIndices(true);
            Assert.Equal(names, dal.CNames(cols, false));
            object[] data; string[] mainNames, subNames;
            dal.GetData(cols, -1, out data, out mainNames, out subNames, false);
            // Only the first columns.Length columns are compared; any extra columns in the sheet
            // are not checked.
            for (int i = 0; i < columns.Length; i++)
                Assert.Equal(columns[i], (double[])data[i]);
        }

        static readonly string[] Names = { "Lead", "Zinc" };
        /// <summary>
        /// The doubles that TypedWorksheet's texts parse to, in the same column order.
        /// </summary>
        static readonly double[][] Values = { new[] { 1.5, 2.0, 7.25 }, new[] { 10.0, 0.5, 3.0 } };

        internal static Worksheet TypedWorksheet()
        {
            Worksheet ws = NewWorksheet("Typed");
            Type(ws, 0, "Lead", "1.5", "2", "7.25");
            Type(ws, 1, "Zinc", "10", "0.5", "3");
            return ws;
        }

        [Fact]
        public void Worksheet_data_typed_into_the_grid_is_read_back_through_the_data_access_layer()
        {
            Ui(() => AssertData(TypedWorksheet(), Names, Values));
        }

        [Fact]
        public void Typed_data_switches_on_the_statistics_menus_of_the_main_window()
        {
            Ui(() =>
            {
                Worksheet ws = NewWorksheet("Menus");
                Func<bool> shown = () =>
                {
                    foreach (MenuItem item in ws.MergedMenu.MenuItems)
                        if (item.Text == "Summary Statistics") return item.Enabled;
                    throw new Exception("no Summary Statistics menu");
                };
                // Typing alone does not refresh the menus, so each check is preceded by this call.
                ws.Update_Worksheet_Menu(); // what activating the worksheet and clicking a cell do
                Assert.False(shown());
                Type(ws, 0, "Lead", "1.5", "2");
                ws.Update_Worksheet_Menu();
                Assert.True(shown());
                // Graphs holds two items of each text: the detect-column submenus stay hidden.
                var graphs = new System.Collections.Generic.List<string>();
                foreach (MenuItem item in ws.MergedMenu.MenuItems)
                    if (item.Text == "Graphs")
                        foreach (MenuItem sub in item.MenuItems)
                            if (sub.Visible) graphs.Add(sub.Text + (sub.IsParent ? ">" : ""));
                // Exactly these three items are visible, and the missing ">" shows that none of
                // them is a submenu.
                Assert.Equal(new[] { "Box Plot", "Histogram", "Multi-QQ" }, graphs);
            });
        }

        [Fact]
        public void Worksheet_saved_as_wst_and_opened_again_gives_the_same_data()
        {
            // The save and the reload run in separate Ui calls, so the save has fully finished
            // before the file is read.
            string path = Temp("data.wst");
            Ui(() =>
            {
                Worksheet ws = TypedWorksheet();
                ws.SetFileName(path);
                // SetFileName above gives the sheet a path, so the save handler writes there
                // without asking.
                Click(ws, "menuSave_Click");
            });
            Ui(() =>
            {
                // Built but never shown, with the main window's product name and grid size, only
                // to read the file.
                Worksheet opened = new Worksheet(main.productName, main.ROW_SIZE, main.COLUMN_SIZE);
                Assert.True(opened.WorkSheetLoadFile(path));
                AssertData(opened, Names, Values);
            });
        }

        [Fact]
        public void Save_asks_for_the_name_of_an_untitled_worksheet_only()
        {
            string path = Temp("named.wst");
            Ui(() =>
            {
                ClickShown("File", "New"); // names it WorkSheet, WorkSheet_a, ...
                Worksheet ws = (Worksheet)main.ActiveMdiChild;
                Type(ws, 0, "Lead", "1.5");
                // The first save of an untitled sheet asks for a name, and this timer answers it.
                using (AnswerFile(path))
                    ClickShown("File", "Save");
                Type(ws, 0, "Lead", "2");
                // a named sheet is saved under its name; a dialog would save it elsewhere
                using (AnswerFile(Temp("elsewhere.wst")))
                    ClickShown("File", "Save");
                Worksheet opened = new Worksheet(main.productName, main.ROW_SIZE, main.COLUMN_SIZE);
                Assert.True(opened.WorkSheetLoadFile(path));
                AssertData(opened, new[] { "Lead" }, new[] { new[] { 2.0 } });
            });
        }

        // Closing asks to save; Yes with Cancel in the Save As dialog saves nothing, so the window
        // stays open and listed. An untitled worksheet (File > New) asks only once changed (here
        // by a paste); an output always asks, and one named "output..." is untitled too.
        [Theory]
        [InlineData(WINDOW_TYPE.WORKSHEET)]
        [InlineData(WINDOW_TYPE.OUTPUT)]
        public void Close_with_Yes_to_save_and_Cancel_in_Save_As_keeps_the_window_open(WINDOW_TYPE type)
        {
            Ui(() =>
            {
                Form window;
                if (type == WINDOW_TYPE.WORKSHEET)
                {
                    ClickShown("File", "New");
                    window = main.ActiveMdiChild;
                    // Pasting changes the untitled sheet, so closing it asks to save.
                    Clipboard.SetText("1.5");
                    ClickShown("Edit", "Paste");
                }
                else
                {
                    window = (Form)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "output");
                    window.Show();
                }
                // Two answers are armed before the click: Yes in the save question, then Cancel in
                // the Save As dialog that Yes opens.
                using (JobsTrendTests.Answer(f => f.GetType().Name == "MessageBoxForm",
                    f => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick()))
                using (JobsTrendTests.Answer(f => f.GetType().Name == "DialogForm", f => ((Button)f.CancelButton).PerformClick()))
                    ClickShown("File", "Close");
                Assert.False(window.IsDisposed);
                // The window is still listed in the navigation list, whose item Tags are the
                // windows themselves.
                Assert.Contains(main.listView1.Items.Cast<ListViewItem>(), i => i.Tag == window);
            });
        }

        [Fact]
        public void Worksheet_exported_to_xls_and_imported_into_a_new_worksheet_gives_the_same_data()
        {
            string path = Temp("data.xls");
            // Export goes through the sheet's private wioh helper, and import goes into a new,
            // empty sheet.
            Ui(() => Assert.True(((WorksheetIOHelper)Field(TypedWorksheet(), "wioh")).ExportToExcelFile(path)));
            Ui(() =>
            {
                Worksheet imported = NewWorksheet("Imported");
                Assert.True(imported.LoadExcel(path));
                AssertData(imported, Names, Values);
            });
        }

        /// <summary>The output window that the last job opened (the last entry of the navigation list).</summary>
        internal static Output LastOutput()
        {
            ListView list = main.listView1;
            // Throws InvalidCastException if the last listed window is not an Output, for example
            // after a test that only opened a worksheet.
            return (Output)list.Items[list.Items.Count - 1].Tag;
        }

        internal static SheetView Sheet(Output o)
        {
            return ((FpSpread)Field(o, "fpSpread1")).Sheets[0];
        }

        /// <summary>The first non-empty cell to the right of the cell that starts with label.</summary>
        internal static string ValueAfter(Output o, string label)
        {
            SheetView s = Sheet(o);
            // Scans 100 rows by 12 columns in row order, so the first matching label wins. The
            // value may lie anywhere up to column 19; a row ["95% Confidence Coefficient", "",
            // "18"] gives "18". Returns null if no label or value is found.
            for (int r = 0; r < 100; r++)
                for (int c = 0; c < 12; c++)
                {
                    object v = s.Cells[r, c].Value;
                    if (v != null && v.ToString().Trim().StartsWith(label))
                        for (int k = c + 1; k < 20; k++)
                            if (s.Cells[r, k].Value != null && s.Cells[r, k].Value.ToString().Trim() != "")
                                return s.Cells[r, k].Value.ToString().Trim();
                }
            return null;
        }

        internal static void Set(VAR key, object value)
        {
            // The table is shared, so a value set here stays for later tests unless they set it
            // back.
            VarValTable.CreateInstance()[key] = value;
        }

        [Fact]
        public void Output_window_saved_as_ost_and_opened_again_shows_the_same_lines()
        {
            string path = Temp("sizes.ost");
            Output o = null;
            Ui(() =>
            {
                // These three options are what the mean sample-size job reads; the expected 18 is
                // worked in the next test.
                Set(VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_CONFCOEF, 0.95);
                Set(VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_DELTA, 1.0);
                Set(VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_STDV, 2.0);
                new FormatNumberSamples().Sample_Size_Estimate_Mean();
                o = LastOutput();
                o.SetFileName(path);
                Click(o, "menuSave_Click");
            });
            Ui(() =>
            {
                Output opened = new Output();
                Assert.True(opened.OutputLoadFile(path));
                // Compares the first 20 rows cell by cell. Row drops empty cells, so only the
                // order of the values must match.
                for (int r = 0; r < 20; r++)
                    Assert.Equal(Row(o, r), Row(opened, r));
                Assert.Equal("18", ValueAfter(opened, "95% Confidence Coefficient"));
            });
        }

        // Hand-worked with z(0.95) = 1.644854, z(0.975) = 1.959964, z(0.80) = 0.841621,
        // Phi(1) = 0.841345, Phi(1/sqrt 2) = 0.760250; each size is the formula + 1, truncated.
        [Fact]
        public void Sample_size_jobs_write_the_sizes_of_their_formulas()
        {
            // The Set calls run on the test thread; each job then runs inside Ui through Job.
            FormatNumberSamples fns = new FormatNumberSamples();
            // Estimate mean: 1.96^2 * (2/1)^2 + 1.96^2 / 2 + 1 = 18.29
            Set(VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_CONFCOEF, 0.95);
            Set(VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_DELTA, 1.0);
            Set(VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_STDV, 2.0);
            Job(fns.Sample_Size_Estimate_Mean, "95% Confidence Coefficient", "18");

            foreach (string test in new[] { "SST_T_TEST", "SST_SIGN_TEST", "SST_WSR_TEST", "2ST_T_TEST", "2ST_WMW_TEST" })
            {
                // Builds option names such as d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_ALPHA.
                // Enum.Parse throws if no VAR member has that name.
                Set((VAR)Enum.Parse(typeof(VAR), "d_SAMPLE_SIZES_HYPOTHESIS_TESTS_" + test + "_ALPHA"), 0.05);
                Set((VAR)Enum.Parse(typeof(VAR), "d_SAMPLE_SIZES_HYPOTHESIS_TESTS_" + test + "_BETA"), 0.2);
                Set((VAR)Enum.Parse(typeof(VAR), "d_SAMPLE_SIZES_HYPOTHESIS_TESTS_" + test + "_DELTA"), 1.0);
                Set((VAR)Enum.Parse(typeof(VAR), "d_SAMPLE_SIZES_HYPOTHESIS_TESTS_" + test + "_STDV"), 1.0);
            }
            // t: (1.645 + 0.842)^2 + 1.645^2 / 2 = 7.54; two sided (1.960 + 0.842)^2 + 1.960^2 / 2 = 9.77
            Job(fns.Sample_Size_Hypothesis_Tests_SST_T_Test, "Single Sided Alternative Hypothesis", "8", "Two Sided Alternative Hypothesis", "10");
            // sign: 6.18 / (4 * 0.3413^2) = 13.27; two sided 7.85 / 0.466 = 16.84
            Job(fns.Sample_Size_Hypothesis_Tests_SST_Sign_Test, "Single Sided Alternative Hypothesis", "14", "Two Sided Alternative Hypothesis", "17");
            // Wilcoxon signed rank: 1.16 * 7.54 = 8.74; 1.16 * 9.77 = 11.33
            Job(fns.Sample_Size_Hypothesis_Tests_SST_WSR_Test, "Single Sided Alternative Hypothesis", "9", "Two Sided Alternative Hypothesis", "12");
            // two-sample t: 2 * 6.18 + 1.645^2 / 4 = 13.04; 2 * 7.85 + 1.960^2 / 4 = 16.66
            Job(fns.Sample_Size_Hypothesis_Tests_2ST_T_Test, "Single Sided Alternative Hypothesis", "14", "Two Sided Alternative Hypothesis", "17");
            // WMW, its first table: 1.16 * 13.04 = 15.13; 1.16 * 16.66 = 19.32
            Job(fns.Sample_Size_Hypothesis_Tests_2ST_WMW_Test, "Single Sided Alternative Hypothesis", "16", "Two Sided Alternative Hypothesis", "20");

            // proportion, P0 = 0.5, delta 0.1: ((1.645 * 0.5 + 0.842 * sqrt(0.24)) / 0.1)^2 = 152.5
            Set(VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_ALPHA, 0.05);
            Set(VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_BETA, 0.2);
            Set(VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_DELTA, 0.1);
            Set(VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_PROPORTION, 0.5);
            Job(fns.Sample_Size_Hypothesis_Tests_SST_Proportion, "Right Sided Alternative Hypothesis", "153", "Left Sided Alternative Hypothesis", "153");

            // acceptance, at most 4 exceedances, 95% confidence, 10% non-conforming: the smallest n
            // with P(at most 4 of n non-conforming) <= 0.05 is 89 (binomial sum); the approximation
            // gives 0.25 * 1.9 / 0.1 * chi2(10; 0.95) + 2 = 4.75 * 18.31 + 2 = 88.96, rounded 89
            Set(VAR.i_SAMPLE_SIZES_ACCEPTANCE_EXCEEDANCE, 4);
            Set(VAR.d_SAMPLE_SIZES_ACCEPTANCE_CONFCOEF, 0.95);
            Set(VAR.d_SAMPLE_SIZES_ACCEPTANCE_PROPORTION, 0.1);
            Job(fns.Sample_Size_Acceptance_Sampling, "Exact Binomial/Beta Distribution", "89", "Approximate Chisquare Distribution", "89");
        }

        /// <summary>Runs one sample-size job and checks the size printed after each label.</summary>
        internal static void Job(Action job, params string[] labelsAndSizes)
        {
            Ui(() =>
            {
                job();
                // Reads labelsAndSizes as label, size pairs, so its length must be even.
                for (int i = 0; i < labelsAndSizes.Length; i += 2)
                    Assert.Equal(labelsAndSizes[i + 1], ValueAfter(LastOutput(), labelsAndSizes[i]));
            });
        }

        [Fact]
        public void WindowGenerator_gives_a_taken_name_the_first_free_letter_suffix()
        {
            // The random part keeps the names of earlier tests and runs from already being taken.
            string name = "Unique" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Ui(() => Assert.Equal(name + ".wst", NewWorksheet(name).ToString()));
            Ui(() => Assert.Equal(name + "_a.wst", NewWorksheet(name).ToString()));
            // the comparison ignores case
            Ui(() => Assert.Equal(name.ToUpper() + "_b.wst", NewWorksheet(name.ToUpper()).ToString()));
            // The navigation list shows the same suffixed name as the window.
            Ui(() => Assert.Equal(name.ToUpper() + "_b.wst", main.listView1.Items[main.listView1.Items.Count - 1].Text));
        }

        /// <summary>The non-empty cells of one output row, left to right.</summary>
        internal static string[] Row(Output o, int r)
        {
            System.Collections.Generic.List<string> cells = new System.Collections.Generic.List<string>();
            // Reads up to 20 columns and skips empty cells, so indices count non-empty cells only.
            // Row(normal, 0)[4] is the fifth non-empty cell, the mean.
            for (int c = 0; c < 20; c++)
            {
                object v = Sheet(o).Cells[r, c].Value;
                if (v != null && v.ToString().Trim() != "")
                    cells.Add(v.ToString().Trim());
            }
            return cells.ToArray();
        }

        [Fact]
        public void Full_Precision_switches_the_numbers_of_a_job_to_full_precision_and_back()
        {
            VarValTable table = VarValTable.CreateInstance();
            StatsLibOutputFormatter slof = new StatsLibOutputFormatter();
            double[] data = { 1, 2, 2 };
            Output normal = null, full = null;
            // summary statistics row: name, n, minimum, maximum, mean 5/3, ...
            Ui(() =>
            {
                normal = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "Precision");
                // Formats the same data straight into an output window, once with the default
                // setting and once after switching.
                slof.menuSS_FULL_Raw_Statistics_Body(data, "x", normal, table);
            });
            Ui(() => Click(main, "menuFullPrecisionOnOff_Click"));
            Ui(() =>
            {
                Assert.True((bool)table[VAR.b_FULL_PRECISION]);
                full = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "Precision");
                slof.menuSS_FULL_Raw_Statistics_Body(data, "x", full, table);
            });
            // Switching back restores the default, so later tests see rounded numbers again.
            Ui(() => Click(main, "menuFullPrecisionOnOff_Click"));
            Ui(() =>
            {
                Assert.False((bool)table[VAR.b_FULL_PRECISION]);
                // The mean 5/3 is 1.667 when rounded and starts 1.666666 at full precision.
                Assert.Equal("1.667", Row(normal, 0)[4]);
                Assert.StartsWith("1.666666", Row(full, 0)[4]);
            });
        }
    }
}
