/*
 * Tests that drive the main window the way a user would and then check what it shows. Each test
 * body runs inside Ui. The dialog that a job will open is answered in advance with Select or
 * AnswerFile, and then a menu item is clicked with ClickShown. The tests then read the result from
 * the output, the log in richTextBox1, the MDI children and the listView1 navigation list, whose
 * entries carry their window in Tag. The helpers NewWorksheet, Type, ClickShown, Shown and Field
 * are imported statically from ProgramTests.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static CyriRel.Tests.ProgramTests;

namespace CyriRel.Tests
{
    /// <summary>
    /// The main window as a user drives it under Mono: the menu bar that it shows (a copy of its own
    /// menu merged with the active child's), the dialogs that the jobs open, and the navigation list.
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>Answers the next variable selection dialog: the variable to the right, then OK or Cancel.</summary>
        static void Select(string variable, string button)
        {
            // The dialog is matched by its type. In the answer, only the item whose text equals
            // variable is selected before btnRight moves it across, and then the button is pressed
            // by its field name, "btnOK" or "btnCancel".
            JobsTrendTests.Answer(f => f is VariableSelectionForm, f =>
            {
                // Every item is assigned, not only the match, so that an item already selected is
                // also cleared and only the named variable moves.
                foreach (ListViewItem i in ((ListView)Field(f, "leftListView")).Items)
                    i.Selected = i.Text == variable;
                ((Button)Field(f, "btnRight")).PerformClick();
                ((Button)Field(f, button)).PerformClick();
            });
        }

        static Worksheet Typed(string name)
        {
            Worksheet ws = NewWorksheet(name);
            // Column 0 gets the header X and seven values, which is the 7 that the Raw Statistics
            // checks expect beside X.
            Type(ws, 0, "X", "3", "5", "4", "8", "6", "7", "5");
            ws.Update_Worksheet_Menu(); // what a click on a cell does
            return ws;
        }

        [Fact]
        public void A_job_whose_dialog_ends_with_OK_or_Cancel_leaves_the_main_window_open_to_typing()
        {
            Ui(() =>
            {
                // The job is set up to end with OK. Afterwards the main window and the worksheet
                // must both still be enabled, and the same holds after the Cancel run.
                Worksheet ws = Typed("Enabled");
                Select("X", "btnOK");
                ClickShown("Summary Statistics", "Raw Statistics");
                // The first two cells of output row 5 are read, which are the variable name and
                // its value.
                Assert.Equal(new[] { "X", "7" }, Row(LastOutput(), 5).Take(2));
                Assert.True(main.Enabled && ws.Enabled);
                // The second job is started from the worksheet again, so the worksheet is made the
                // active child before it.
                ws.Activate();
                Select("X", "btnCancel");
                ClickShown("Summary Statistics", "Log-Transformed");
                Assert.True(main.Enabled && ws.Enabled);
            });
        }

        [Fact]
        public void A_navigation_entry_brings_its_window_forward()
        {
            Ui(() =>
            {
                // The second new worksheet opens on top. Selecting the list entry whose Tag is the
                // first worksheet must bring that worksheet forward, and Single also requires
                // exactly one entry for it.
                Worksheet first = NewWorksheet("Front");
                Worksheet second = NewWorksheet("Back");
                Assert.Same(second, main.ActiveMdiChild);
                main.listView1.Items.Cast<ListViewItem>().Single(i => i.Tag == first).Selected = true;
                Assert.Same(first, main.ActiveMdiChild);
            });
        }

        [Fact]
        public void A_refused_graph_leaves_no_window_behind_and_the_next_job_runs_from_the_menu_bar()
        {
            Ui(() =>
            {
                Typed("Refused");
                // The log length is taken first so that Substring checks only the text the refused
                // Box Plot appends.
                int logged = main.richTextBox1.Text.Length;
                Select("X", "btnOK");
                ClickShown("Graphs", "Box Plot");
                Assert.Contains("The Statistical add-on is not licensed for this chart.", main.richTextBox1.Text.Substring(logged));
                // The refused graph must leave no hidden Graph window, either among the MDI
                // children or as a list entry, and the next job must still produce its output.
                Assert.DoesNotContain(main.MdiChildren, f => f is Graph && !f.Visible);
                Assert.DoesNotContain(main.listView1.Items.Cast<ListViewItem>(), i => i.Tag is Graph && !((Graph)i.Tag).Visible);
                Select("X", "btnOK");
                ClickShown("Summary Statistics", "Raw Statistics");
                Assert.Equal(new[] { "X", "7" }, Row(LastOutput(), 5).Take(2));
            });
        }

        [Fact]
        public void File_menu_offers_Export_Excel_once_the_sheet_holds_data_and_the_export_opens_as_the_same_data()
        {
            string path = Temp("export.xls");
            Ui(() =>
            {
                Worksheet ws = NewWorksheet("Export");
                ws.Update_Worksheet_Menu();
                // An empty sheet offers only Import under Other Files. After data is typed and the
                // menu is updated, Export takes its place.
                Assert.Equal(new[] { "Import Excel ..." }, ShownUnder("File", "Other Files ..."));
                Type(ws, 0, "X", "3", "5", "4");
                ws.Update_Worksheet_Menu();
                Assert.Equal(new[] { "Export Excel..." }, ShownUnder("File", "Other Files ..."));
                // Each AnswerFile scope covers one click, so both the export dialog and the open
                // dialog get the same path. The reopened sheet must hold the X column 3, 5, 4.
                using (AnswerFile(path))
                    ClickShown("File", "Other Files ...", "Export Excel...");
                using (AnswerFile(path))
                    ClickShown("File", "Open ...");
                AssertData((Worksheet)main.ActiveMdiChild, new[] { "X" }, new[] { new[] { 3.0, 5, 4 } });
            });
        }

        [Fact]
        public void Load_Excel_Data_lists_only_the_windows_it_shows_one_per_sheet()
        {
            string path = Temp("book.xls");
            // A two-sheet workbook is built: each sheet has its name in the top cell and 2.5 below
            // it, and the book is saved without headers.
            FarPoint.Win.Spread.FpSpread book = new FarPoint.Win.Spread.FpSpread();
            foreach (string name in new[] { "Lead", "Zinc" })
            {
                FarPoint.Win.Spread.SheetView sheet = new FarPoint.Win.Spread.SheetView();
                sheet.SheetName = name;
                sheet.Cells[0, 0].Value = name;
                sheet.Cells[1, 0].Value = 2.5;
                book.Sheets.AddRange(new[] { sheet });
            }
            Assert.True(book.SaveExcel(path, FarPoint.Win.Spread.Model.IncludeHeaders.None));
            Ui(() =>
            {
                // The count taken before the load lets Skip pass over earlier entries, so only the
                // two new worksheets are compared.
                int before = main.listView1.Items.Count;
                using (AnswerFile(path))
                    ClickShown("File", "Load Excel Data");
                ListViewItem[] listed = main.listView1.Items.Cast<ListViewItem>().ToArray();
                Assert.Equal(new[] { "Lead.wst", "Zinc.wst" }, listed.Skip(before).Select(i => i.Text));
                // The list must hold as many entries as there are visible children, so no hidden
                // window is listed. Selecting each entry must activate its window, and the log
                // must report the book window as closed.
                Assert.Equal(listed.Length, main.MdiChildren.Count(f => f.Visible));
                foreach (ListViewItem i in listed)
                {
                    i.Selected = true;
                    Assert.Same(i.Tag, main.ActiveMdiChild);
                }
                Assert.Contains("book.wst closed!", main.richTextBox1.Text);
            });
        }

        [Fact]
        public void Configure_items_on_the_menu_bar_show_their_state_after_each_click()
        {
            Ui(() =>
            {
                NewWorksheet("Configure");
                // The item is fetched again with Shown after each click rather than held, because
                // the bar that is shown is a copy. Panel On/Off starts checked, Full Precision
                // starts unchecked, and each click flips the item.
                Assert.True(Shown("Configure", "Panel On/Off").Checked);
                ClickShown("Configure", "Panel On/Off");
                Assert.False(Shown("Configure", "Panel On/Off").Checked);
                ClickShown("Configure", "Panel On/Off");
                Assert.True(Shown("Configure", "Panel On/Off").Checked);

                ClickShown("Configure", "Full Precision");
                Assert.True(Shown("Configure", "Full Precision").Checked);
                Assert.Equal("Full Precision", Shown("Configure", "Full Precision").Text);
                ClickShown("Configure", "Full Precision");
                Assert.False(Shown("Configure", "Full Precision").Checked);
            });
        }
    }
}
