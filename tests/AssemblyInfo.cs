// WinForms under Mono does not take windows on several threads at once: the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: CyriRel.Tests.EmptiesMainWindow]

namespace CyriRel.Tests
{
    /// <summary>
    /// After each test, the windows that it left in the one main window that serves every test are
    /// disposed (not closed: closing asks whether to save), so that each test starts from an empty
    /// main window, as the program does.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly)]
    class EmptiesMainWindowAttribute : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void After(System.Reflection.MethodInfo methodUnderTest)
        {
            if (ProgramTests.main != null)
                ProgramTests.Ui(() =>
                {
                    foreach (System.Windows.Forms.Form child in ProgramTests.main.MdiChildren)
                        child.Dispose();
                    ProgramTests.main.listView1.Items.Clear();
                });
        }
    }
}
