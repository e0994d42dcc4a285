/*
 * Writes timestamped, level-tagged lines to one shared RichTextBox and colours each new line by
 * its level. The constructor stores the box in a static field that the static Log methods all use,
 * so an instance must be created before any logging. Each Log method appends its line, then has
 * MakeColorSyntaxForCurrentLine select and colour it.
 */
using System;
using System.Windows.Forms;

namespace BlockA
{
    public class LogMessage
    {
        public static RichTextBox richTextBox1;

        public LogMessage(RichTextBox richTextBox1) => LogMessage.richTextBox1 = richTextBox1;

        public static void LogInformation(string message)
        {
            DateTime time = DateTime.Now;
            // A 12-hour time without a leading zero, for example "3:07:45 PM".
            string timeSmall = time.ToString("h:mm:ss tt");
            richTextBox1.Focus();
            richTextBox1.AppendText("LOG: " + timeSmall + "  >[Information] " + message + "\n");
            MakeColorSyntaxForCurrentLine(System.Drawing.Color.Green);
        }
        public static void LogError(string message)
        {
            DateTime time = DateTime.Now;
            string timeSmall = time.ToString("h:mm:ss tt");
            richTextBox1.Focus();
            richTextBox1.AppendText("LOG: " + timeSmall + "  >[Error] " + message + "\n");
            MakeColorSyntaxForCurrentLine(System.Drawing.Color.Red);
        }
        public static void LogWarning(string message)
        {
            DateTime time = DateTime.Now;
            string timeSmall = time.ToString("h:mm:ss tt");
            richTextBox1.Focus();
            richTextBox1.AppendText("LOG: " + timeSmall + "  >[Warning] " + message + "\n");
            MakeColorSyntaxForCurrentLine(System.Drawing.Color.Orange);
        }

        private static void MakeColorSyntaxForCurrentLine(System.Drawing.Color c)
        {
            // Finds the bounds of the line around the caret. For example, with text "a\nLOG: x\n"
            // and the caret at 9, the start becomes 2 and the end stays 9, so the selection covers
            // "LOG: x\n".
            int currentSelectionIndex = richTextBox1.SelectionStart;
            int currentSelectionLenght = richTextBox1.SelectionLength;

            int currentLineStartIndex = currentSelectionIndex;
            // After an append, the caret sits just past the trailing newline. Stepping back one
            // keeps the loop below from stopping there at once.
            if ((richTextBox1.Text.Length != 0) && (richTextBox1.Text[currentLineStartIndex - 1] == '\n')) currentLineStartIndex--;
            while ((currentLineStartIndex > 0) && (richTextBox1.Text[currentLineStartIndex - 1] != '\n')) currentLineStartIndex--;

            int currentLineEndIndex = currentSelectionIndex;
            while ((currentLineEndIndex < richTextBox1.Text.Length) && (richTextBox1.Text[currentLineEndIndex] != '\n')) currentLineEndIndex++;

            richTextBox1.Select(currentLineStartIndex, currentLineEndIndex - currentLineStartIndex);
            richTextBox1.SelectionColor = c;

            // Restores the caret and selection that were in place before colouring.
            if (currentSelectionIndex >= 0) richTextBox1.Select(currentSelectionIndex, currentSelectionLenght);
        }
    }
}
