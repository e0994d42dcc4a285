// A stand-in for the commercial spreadsheet control FarPoint Spread: Save and Open in the
// stand-in's own plain format. UTF-8 text, one tab-separated record a line: a first line that
// names the format, then per sheet its sizes, header labels, typed values and (unless saved as
// data only) column widths, cell fonts, colours, alignment and spans, and "end" at the close.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace FarPoint.Win.Spread
{
    public partial class FpSpread
    {
        /// <summary>
        /// Spread's own Save writes XML, but this stub writes tab-separated text that starts with
        /// this line. ReadSheets rejects any file whose first line differs, so files saved by
        /// Spread don't open here.
        /// </summary>
        private const string FileFormatLine = "FarPoint stand-in sheet file 1";

        public void Save(string fileName, bool dataOnly)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Save(stream, dataOnly);
            }
        }

        /// <summary>Writes every sheet to the stream, which stays open.</summary>
        public void Save(Stream stream, bool dataOnly)
        {
            using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false), 4096, true))
            {
                writer.WriteLine(FileFormatLine);
                for (int i = 0; i < sheets.Count; i++)
                {
                    SheetView s = sheets[i];
                    WriteRecord(writer, "sheet", Escape(s.SheetName ?? ""), Int(s.RowCount), Int(s.ColumnCount), Int(s.ColumnHeaderRowCount));
                    foreach (KeyValuePair<long, object> label in Sorted(s.Labels))
                    {
                        WriteRecord(writer, "label", Int(SheetView.KeyRow(label.Key)), Int(SheetView.KeyColumn(label.Key)), TypedValue(label.Value));
                    }
                    foreach (KeyValuePair<long, object> cell in Sorted(s.Values))
                    {
                        WriteRecord(writer, "cell", Int(SheetView.KeyRow(cell.Key)), Int(SheetView.KeyColumn(cell.Key)), TypedValue(cell.Value));
                    }
                    if (dataOnly)
                    {
                        continue;
                    }
                    foreach (KeyValuePair<int, int> width in s.widths)
                    {
                        WriteRecord(writer, "width", Int(width.Key), Int(width.Value));
                    }
                    foreach (KeyValuePair<long, CellStyle> style in Sorted(s.styles))
                    {
                        CellStyle st = style.Value;
                        WriteRecord(writer, "style", Int(SheetView.KeyRow(style.Key)), Int(SheetView.KeyColumn(style.Key)),
                            st.Font == null ? "" : Escape(st.Font.FontFamily.Name),
                            st.Font == null ? "" : st.Font.SizeInPoints.ToString("R", CultureInfo.InvariantCulture),
                            st.Font == null ? "" : Int((int)st.Font.Style),
                            st.ForeColor.IsEmpty ? "" : st.ForeColor.ToArgb().ToString("X8", CultureInfo.InvariantCulture),
                            st.Alignment.ToString());
                    }
                    foreach (KeyValuePair<long, Size> span in Sorted(s.spans))
                    {
                        WriteRecord(writer, "span", Int(SheetView.KeyRow(span.Key)), Int(SheetView.KeyColumn(span.Key)), Int(span.Value.Height), Int(span.Value.Width));
                    }
                }
                writer.WriteLine("end");
            }
        }

        /// <summary>Loads a file written by Save into the existing sheets, in place (adding sheets
        /// the spread lacks). A file it can't read throws and leaves the sheets as they were.</summary>
        public bool Open(Stream stream)
        {
            List<SheetView> loaded = ReadSheets(stream);
            for (int i = 0; i < loaded.Count; i++)
            {
                if (i < sheets.Count)
                {
                    sheets[i].LoadFrom(loaded[i]);
                }
                else
                {
                    sheets.AddRange(new[] { loaded[i] });
                }
            }
            SetTopRow(0);
            return true;
        }

        private static List<SheetView> ReadSheets(Stream stream)
        {
            List<SheetView> loaded = new List<SheetView>();
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true))
            {
                if (reader.ReadLine() != FileFormatLine)
                {
                    throw new InvalidDataException("The file is not a sheet file of this control.");
                }
                SheetView s = null;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] f = line.Split('\t');
                    try
                    {
                        if (f[0] == "end")
                        {
                            return loaded;
                        }
                        if (f[0] == "sheet")
                        {
                            s = new SheetView();
                            s.SheetName = Unescape(f[1]);
                            s.RowCount = ParseInt(f[2]);
                            s.ColumnCount = ParseInt(f[3]);
                            s.ColumnHeaderRowCount = ParseInt(f[4]);
                            loaded.Add(s);
                            continue;
                        }
                        if (s == null)
                        {
                            throw new InvalidDataException("A record comes before its sheet.");
                        }
                        int row = ParseInt(f[1]), col = ParseInt(f[2]);
                        switch (f[0])
                        {
                            case "label":
                                s.SetLabelValue(row, col, ParseTypedValue(f[3]));
                                break;
                            case "cell":
                                s.SetValue(row, col, ParseTypedValue(f[3]));
                                break;
                            case "width":
                                // column, width
                                s.widths[row] = col;
                                break;
                            case "style":
                                CellStyle style = s.EditStyle(row, col);
                                if (f[3].Length > 0)
                                {
                                    style.Font = new Font(Unescape(f[3]), float.Parse(f[4], CultureInfo.InvariantCulture), (FontStyle)ParseInt(f[5]), GraphicsUnit.Point);
                                }
                                if (f[6].Length > 0)
                                {
                                    style.ForeColor = Color.FromArgb(int.Parse(f[6], NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                                }
                                style.Alignment = (CellHorizontalAlignment)Enum.Parse(typeof(CellHorizontalAlignment), f[7]);
                                break;
                            case "span":
                                s.AddSpanCell(row, col, ParseInt(f[3]), ParseInt(f[4]));
                                break;
                            default:
                                throw new InvalidDataException("Unknown record " + f[0] + ".");
                        }
                    }
                    catch (Exception e) when (!(e is InvalidDataException))
                    {
                        throw new InvalidDataException("Bad record: " + line, e);
                    }
                }
            }
            throw new InvalidDataException("The file ends before its last record.");
        }

        private static IEnumerable<KeyValuePair<long, T>> Sorted<T>(IEnumerable<KeyValuePair<long, T>> items)
        {
            List<KeyValuePair<long, T>> list = new List<KeyValuePair<long, T>>(items);
            list.Sort((a, b) => a.Key.CompareTo(b.Key));
            return list;
        }

        private static void WriteRecord(TextWriter writer, params string[] fields)
        {
            writer.WriteLine(string.Join("\t", fields));
        }

        private static string Int(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static int ParseInt(string text)
        {
            return int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>A value with its type: d: double, i: int, b: bool, s: text (anything else as its text).</summary>
        private static string TypedValue(object value)
        {
            if (value is double)
            {
                return "d:" + ((double)value).ToString("R", CultureInfo.InvariantCulture);
            }
            if (value is int)
            {
                return "i:" + Int((int)value);
            }
            if (value is bool)
            {
                return "b:" + ((bool)value ? "1" : "0");
            }
            return "s:" + Escape(SheetView.Format(value));
        }

        private static object ParseTypedValue(string text)
        {
            string body = text.Substring(2);
            switch (text.Substring(0, 2))
            {
                case "d:":
                    return double.Parse(body, NumberStyles.Float, CultureInfo.InvariantCulture);
                case "i:":
                    return ParseInt(body);
                case "b:":
                    return body == "1";
                case "s:":
                    return Unescape(body);
            }
            throw new InvalidDataException("Unknown value type in " + text + ".");
        }

        private static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string text)
        {
            StringBuilder result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != '\\' || i + 1 == text.Length)
                {
                    result.Append(text[i]);
                    continue;
                }
                char next = text[++i];
                result.Append(next == 't' ? '\t' : next == 'n' ? '\n' : next == 'r' ? '\r' : next);
            }
            return result.ToString();
        }
    }
}
