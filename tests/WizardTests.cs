/*
 * Drives the chart wizard through its real form. Open exports a chart in native format to a
 * stream, loads the wizard's configuration and that chart, and shows the wizard. Tests click the
 * Back and Next buttons by their text, and Result imports the chart the wizard exports. The wizard
 * finds its configuration under the current directory, so every Open runs inside InFolder, which
 * restores the previous directory even when the call throws. Page order is tested with FlagPage
 * pages listed in a temporary config, where each Title attribute carries a WizardPageFlags name;
 * some pages are also loaded on their own without a wizard.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Wizard;
using Xunit;

namespace CyriRel.Tests
{
    public class WizardTests
    {
        // A page whose flags are the title its configuration gives it; a DynamicPath page ends the wizard.
        public class FlagPage : UserControl, IWizardPage
        {
            /// <summary>
            /// Load sets this from the page title, which must parse as a WizardPageFlags name or
            /// Enum.Parse throws.
            /// </summary>
            WizardPageFlags m_flags;
            void IWizardPage.Load(Wizard wizard, PageInfo info) { m_flags = (WizardPageFlags)Enum.Parse(typeof(WizardPageFlags), info.Title); }
            /// <summary>
            /// Returning -1 ends the wizard with DialogResult.OK, as the last test shows; any other
            /// page moves on to the next index.
            /// </summary>
            int IWizardPage.Apply(Wizard wizard, int current) { return (m_flags & WizardPageFlags.DynamicPath) != 0 ? -1 : current + 1; }
            WizardPageFlags IWizardPage.Flags { get { return m_flags; } }
            /// <summary>
            /// The page has no chart settings, so the chart it is given is ignored.
            /// </summary>
            Chart IWizardPage.Chart { set { } }
        }

        /// <summary>
        /// The test output folder; its Wizard subfolder holds the resources copied into temporary
        /// configurations.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        static Chart RainChart()
        {
            Chart chart = new Chart();
            // The chart has one series of three points: 10, 20 and 30.
            chart.OpenData(COD.Values, 1, 3);
            for (int i = 0; i < 3; i++)
                chart.Value[0, i] = 10 * (i + 1);
            chart.CloseData(COD.Values);
            return chart;
        }

        // The wizard reads its pages from Wizard\ under the current directory (no registry key here).
        static T InFolder<T>(string folder, Func<T> run)
        {
            string old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try { return run(); }
            finally { Environment.CurrentDirectory = old; }
        }

        static Wizard Open(Chart chart)
        {
            MemoryStream stream = new MemoryStream();
            // The wizard receives the chart as a native-format stream rather than as the Chart
            // object.
            chart.Export(FileFormat.Native, stream);
            Wizard wizard = new Wizard();
            // This is called with nulls, so the configuration comes from the Wizard folder under
            // the current directory, and callers wrap Open in InFolder.
            wizard.LoadConfigFile(null, null);
            wizard.LoadCurrentChart(stream, null);
            wizard.Show();
            return wizard;
        }

        /// <summary>
        /// Single throws unless exactly one child control implements IWizardPage.
        /// </summary>
        static Control Page(Wizard w) { return w.Controls.Cast<Control>().Single(c => c is IWizardPage); }
        /// <summary>
        /// Buttons are matched by their full text, including the '&amp;' mnemonic marker.
        /// </summary>
        static Button Button(Wizard w, string text) { return w.Controls.OfType<Button>().Single(b => b.Text == text); }
        /// <summary>
        /// A depth-first search that returns the control itself when it matches, otherwise the
        /// first match among its children in order, or null.
        /// </summary>
        static T Find<T>(Control c) where T : Control { return c as T ?? c.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(f => f != null); }

        static Chart Result(Wizard w)
        {
            MemoryStream stream = w.ExportSelectedChart();
            // The stream is rewound so Import reads the exported chart from its start.
            stream.Seek(0, SeekOrigin.Begin);
            Chart chart = new Chart();
            chart.Import(FileFormat.Auto, stream);
            return chart;
        }

        [Fact]
        public void GalleryPageKeepsTheCurrentChartOrBuildsTheChosenType()
        {
            ProgramTests.Ui(() =>
            {
                InFolder(Bin, () =>
                {
                    using (Wizard w = Open(RainChart()))
                    {
                        // The first configured page is the gallery page.
                        Assert.IsType<GalleryPage>(Page(w));
                        Button(w, "&Next >").PerformClick();
                        // Leaving the gallery untouched keeps the entry chart's data: three
                        // points, the last of them 10 × 3 = 30.
                        Chart kept = Result(w);
                        Assert.Equal(3, kept.NValues);
                        Assert.Equal(30, kept.Value[0, 2]);

                        Button(w, "< &Back").PerformClick();
                        Find<ComboBox>(Page(w)).SelectedIndex = 2;  // the "Line" type: Any, Bar, Line, ...
                        Button(w, "&Next >").PerformClick();
                        Assert.Equal(Gallery.Line, Result(w).Gallery);
                    }

                    Chart line3D = RainChart();
                    line3D.Gallery = Gallery.Line;
                    line3D.Chart3D = true;
                    using (Wizard w = Open(line3D))
                    {
                        // Under 2D-only a 3D entry chart is not offered, so the first thumbnail is Bar.
                        Find<CheckBox>(Find<ComboBox>(Page(w)).Parent).Checked = true;
                        Button(w, "&Next >").PerformClick();
                        Assert.Equal(Gallery.Bar, Result(w).Gallery);
                    }
                    return 0;
                });
            });
        }

        [Fact]
        public void GalleryPagePaintsItsTypeListWhileNoTypeIsChosen()
        {
            ProgramTests.Ui(() =>
            {
                Exception failed = null;
                // Exceptions raised while painting on the UI thread reach
                // Application.ThreadException rather than this method, so the handler records them
                // for the assertion.
                System.Threading.ThreadExceptionEventHandler caught = (o, e) => failed = e.Exception;
                Application.ThreadException += caught;
                using (Form form = new Form())
                {
                    form.Controls.Add(new GalleryPage());
                    form.Show();
                    Find<ComboBox>(form).Refresh();   // the box is drawn with index -1
                }
                // The handler is detached before the assertion so a failure leaves no handler
                // behind for later tests.
                Application.ThreadException -= caught;
                Assert.Null(failed);
            });
        }

        [Fact]
        public void TitlePageWritesTheTitleAndDisablesItsOptionsWithoutText()
        {
            ProgramTests.Ui(() =>
            {
                Chart chart = RainChart();
                TitlePage page = new TitlePage();
                ((IWizardPage)page).Chart = chart;
                ((IWizardPage)page).Load(null, null);
                // The title page writes each change of text straight to the chart's first title.
                Find<TextBox>(page).Text = "Rainfall";
                Assert.Equal("Rainfall", chart.Titles[0].Text);
                Assert.True(Find<RadioButton>(page).Enabled);
                Find<TextBox>(page).Text = "";
                Assert.Equal("", chart.Titles[0].Text);
                // When the text is empty the radio button option is disabled.
                Assert.False(Find<RadioButton>(page).Enabled);
            });
        }

        [Fact]
        public void ColorPageShowsTheChartsPaletteAndSetsTheChosenOne()
        {
            ProgramTests.Ui(() =>
            {
                XmlDocument doc = new XmlDocument();
                // Each Palette entry gives the chart palette's NAME and the TEXT shown in the
                // list.
                doc.LoadXml("<Page><Types><Palette NAME='Default.Windows' TEXT='Windows'/><Palette NAME='Gray' TEXT='Gray'/></Types></Page>");
                Chart chart = RainChart();
                chart.Palette = "Gray";
                ColorPage page = new ColorPage();
                ((IWizardPage)page).Chart = chart;
                ((IWizardPage)page).Load(null, new PageInfo(typeof(ColorPage), "Palette", doc.DocumentElement));
                ListBox list = Find<ListBox>(page);
                // The chart's "Gray" palette is the second entry, so it is preselected.
                Assert.Equal(1, list.SelectedIndex);
                list.SelectedIndex = 0;
                // Choosing the first entry stores its NAME, not its TEXT.
                Assert.Equal("Default.Windows", chart.Palette);
            });
        }

        static Wizard OpenFlagPages(string folder, params string[] flags)
        {
            string dir = Path.Combine(folder, "Wizard");
            Directory.CreateDirectory(dir);
            // File.Copy refuses an existing target, so the folder must be deleted before this is
            // called again with the same folder.
            File.Copy(Path.Combine(Bin, "Wizard", "ChartFX.Wizard.Painter.resources"), Path.Combine(dir, "ChartFX.Wizard.Painter.resources"));
            // The '+' joins the nested FlagPage to its containing class in the type name, and each
            // flag becomes one page's Title.
            string pages = string.Concat(flags.Select(f => "<Page Type='CyriRel.Tests.WizardTests+FlagPage' Assembly='CyriRel.Tests' Title='" + f + "'/>"));
            File.WriteAllText(Path.Combine(dir, "ChartFX.Wizard.Config.xml"), "<Config><SysaVo.ChartFX.WizardOrder>" + pages + "</SysaVo.ChartFX.WizardOrder></Config>");
            return InFolder(folder, () => Open(RainChart()));
        }

        [Fact]
        public void WizardGoesNextAndBackStopsAtLastPagesAndLetsDynamicPagesEndIt()
        {
            ProgramTests.Ui(() =>
            {
                // Each run gets a unique temporary folder, which the finally block removes even
                // when an assertion fails.
                string folder = Path.Combine(Path.GetTempPath(), "wizard_" + Guid.NewGuid().ToString("N"));
                try
                {
                    using (Wizard w = OpenFlagPages(folder, "None", "Last", "None"))
                    {
                        // The first page has Back disabled.
                        Assert.False(Button(w, "< &Back").Enabled);
                        Button(w, "&Next >").PerformClick();
                        Assert.Equal(WizardPageFlags.Last, ((IWizardPage)Page(w)).Flags);
                        Assert.False(Button(w, "&Next >").Enabled);   // a page follows, but this one is Last
                        Button(w, "< &Back").PerformClick();
                        // Back returns to the first page, where Back is disabled again.
                        Assert.False(Button(w, "< &Back").Enabled);
                    }
                    Directory.Delete(folder, true);
                    using (Wizard w = OpenFlagPages(folder, "None", "None"))
                    {
                        Button(w, "&Next >").PerformClick();
                        Assert.False(Button(w, "&Next >").Enabled);   // the list's last page
                    }
                    Directory.Delete(folder, true);
                    using (Wizard w = OpenFlagPages(folder, "None", "DynamicPath"))
                    {
                        Button(w, "&Next >").PerformClick();
                        // A DynamicPath page keeps Next enabled even though it is the last page in
                        // the list.
                        Assert.True(Button(w, "&Next >").Enabled);
                        Button(w, "&Next >").PerformClick();
                        // Its Apply returns -1, which closes the wizard with OK.
                        Assert.Equal(DialogResult.OK, w.DialogResult);
                    }
                }
                finally
                {
                    if (Directory.Exists(folder))
                        Directory.Delete(folder, true);
                }
            });
        }
    }
}
