/*
 * Checks that LogMessage writes information, warning and error lines into the box it was built
 * with, each ending in its bracketed kind and message, and that error text is coloured red.
 */
using System.Windows.Forms;
using BlockA;
using Xunit;

namespace CyriRel.Tests
{
    public class BlockATests
    {
        [Fact]
        public void LogMessage_writes_each_kind_of_line_into_its_box_in_its_colour()
        {
            ProgramTests.Ui(() =>
            {
                // The box is static: the program's log panel is put back for the tests that run after this one.
                RichTextBox logPanel = LogMessage.richTextBox1, box = new RichTextBox();
                // Constructing LogMessage points the static richTextBox1 at the new box, so the
                // static Log calls below write there.
                new LogMessage(box);
                try
                {
                    LogMessage.LogInformation("loaded");
                    LogMessage.LogWarning("few values");
                    LogMessage.LogError("no data");

                    string[] lines = box.Text.TrimEnd('\n').Split('\n');
                    Assert.Equal(3, lines.Length);
                    Assert.EndsWith(">[Information] loaded", lines[0]);
                    Assert.EndsWith(">[Warning] few values", lines[1]);
                    Assert.EndsWith(">[Error] no data", lines[2]);
                    Assert.StartsWith("LOG: ", lines[2]);

                    // Selecting three characters inside [Error] reads back the colour the error
                    // line was written in.
                    box.Select(box.Text.IndexOf("[Error]"), 3);
                    Assert.Equal(System.Drawing.Color.Red.ToArgb(), box.SelectionColor.ToArgb());
                }
                finally { LogMessage.richTextBox1 = logPanel; }
            });
        }
    }
}
