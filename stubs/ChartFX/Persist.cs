// A plain stand-in for the commercial chart engine: persistence.
// The engine's file format is not rebuilt. The stand-in writes its own plain text format:
// one entry a line, "name=kind:value", with nested objects between "name=o:Type" and "/".
// Entries are read back in the order they were written; a missing entry gives the default.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace SysaVo.ChartFX
{
	/// <summary>Something that writes and reads its state through an IPersistBase.</summary>
	public partial interface IPersistable
	{
		void Serialize(bool bWrite, IPersistBase pb);
	}

	/// <summary>The reader or writer handed to IPersistable.Serialize.</summary>
	public partial interface IPersistBase
	{
		int FileVersion { get; set; }
		PersistFlag Flags { get; }
		object Serialize(string name, object value, object defaultValue);
		object Serialize(string name, object value, object defaultValue, ObjFlags flags);
		void Serialize(string name, ref Color value, Color defaultValue);
		void Serialize(string name, ref bool value, bool defaultValue);
		void Serialize(string name, ref double value, double defaultValue);
		void Serialize(string name, ref int value, int defaultValue);
	}

	[Flags]
	public enum ObjFlags { None = 0, Zip = 1, New = 2, Remove = 4, IsTypeConverter = 8 }

	[Flags]
	public enum PersistFlag { None = 0, FreshWithExtensions = 1 }

	/// <summary>The stand-in's plain text reader and writer.</summary>
	internal sealed partial class PlainPersist : IPersistBase
	{
		internal const string Header = "SysaVo.ChartFX stand-in chart";
		internal const int CurrentVersion = 24;

		private readonly bool m_write;
		private readonly Stream m_stream;
		private int m_depth;
		private string m_peeked;
		private bool m_eof;

		public int FileVersion { get; set; }
		public PersistFlag Flags { get; set; }

		private PlainPersist(Stream stream, bool write)
		{
			m_stream = stream;
			m_write = write;
			FileVersion = CurrentVersion;
		}

		internal static PlainPersist CreateWriter(Stream stream)
		{
			return new PlainPersist(stream, true);
		}

		internal static PlainPersist CreateReader(Stream stream)
		{
			return new PlainPersist(stream, false);
		}

		/// <summary>Writes the header of a chart file.</summary>
		internal void WriteHeader()
		{
			WriteLine(Header);
			WriteLine("version=" + CurrentVersion.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>Reads the header of a chart file and takes its version.</summary>
		internal void ReadHeader()
		{
			if (ReadLine() != Header)
				throw new FormatException("Not a chart file.");
			string version = ReadLine();
			if (version == null || !version.StartsWith("version="))
				throw new FormatException("The chart file has no version.");
			FileVersion = int.Parse(version.Substring(8), CultureInfo.InvariantCulture);
		}

		// --- lines ---

		private void WriteLine(string line)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(new string('\t', m_depth) + line + "\n");
			m_stream.Write(bytes, 0, bytes.Length);
		}

		// Reads byte by byte, so nothing after the entries is taken from the stream.
		private string ReadLine()
		{
			if (m_peeked != null)
			{
				string s = m_peeked;
				m_peeked = null;
				return s;
			}
			if (m_eof)
				return null;
			List<byte> bytes = new List<byte>();
			int b;
			while ((b = m_stream.ReadByte()) != -1 && b != '\n')
				bytes.Add((byte)b);
			if (b == -1 && bytes.Count == 0)
			{
				m_eof = true;
				return null;
			}
			return Encoding.UTF8.GetString(bytes.ToArray()).TrimStart('\t').TrimEnd('\r');
		}

		private string PeekLine()
		{
			if (m_peeked == null)
				m_peeked = ReadLine();
			return m_peeked;
		}

		// Takes the next entry if it has this name; null when the entry is missing.
		private string ReadEntry(string name)
		{
			string line = PeekLine();
			if (line == null || !line.StartsWith(name + "=", StringComparison.Ordinal))
				return null;
			m_peeked = null;
			return line.Substring(name.Length + 1);
		}

		private void WriteEntry(string name, string kind, string value)
		{
			WriteLine(name + "=" + kind + ":" + value);
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");
		}

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 'n' ? '\n' : n == 'r' ? '\r' : n == 't' ? '\t' : n);
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		// --- value entries ---

		public void Serialize(string name, ref int value, int defaultValue)
		{
			if (m_write)
				WriteEntry(name, "i", value.ToString(CultureInfo.InvariantCulture));
			else
			{
				string s = ReadEntry(name);
				value = s == null ? defaultValue : int.Parse(s.Substring(2), CultureInfo.InvariantCulture);
			}
		}

		public void Serialize(string name, ref bool value, bool defaultValue)
		{
			if (m_write)
				WriteEntry(name, "b", value ? "1" : "0");
			else
			{
				string s = ReadEntry(name);
				value = s == null ? defaultValue : s.Substring(2) == "1";
			}
		}

		public void Serialize(string name, ref double value, double defaultValue)
		{
			if (m_write)
				WriteEntry(name, "d", value.ToString("R", CultureInfo.InvariantCulture));
			else
			{
				string s = ReadEntry(name);
				value = s == null ? defaultValue : double.Parse(s.Substring(2), CultureInfo.InvariantCulture);
			}
		}

		public void Serialize(string name, ref Color value, Color defaultValue)
		{
			if (m_write)
				WriteEntry(name, "c", value.IsEmpty ? "" : value.ToArgb().ToString(CultureInfo.InvariantCulture));
			else
			{
				string s = ReadEntry(name);
				if (s == null)
					value = defaultValue;
				else
					value = s.Length == 2 ? Color.Empty : Color.FromArgb(int.Parse(s.Substring(2), CultureInfo.InvariantCulture));
			}
		}

		internal void Serialize(string name, ref string value, string defaultValue)
		{
			value = (string)Serialize(name, value, defaultValue, ObjFlags.None);
		}

		public object Serialize(string name, object value, object defaultValue)
		{
			return Serialize(name, value, defaultValue, ObjFlags.None);
		}

		public object Serialize(string name, object value, object defaultValue, ObjFlags flags)
		{
			if (m_write)
			{
				Write(name, value, flags);
				return value;
			}
			return Read(name, value, defaultValue, flags);
		}

		private void Write(string name, object value, ObjFlags flags)
		{
			if (value == null)
			{
				if ((flags & ObjFlags.Remove) == 0)
					WriteEntry(name, "n", "");
				return;
			}
			Type type = value.GetType();
			if (value is IPersistable)
			{
				WriteEntry(name, "o", type.AssemblyQualifiedName);
				m_depth++;
				((IPersistable)value).Serialize(true, this);
				m_depth--;
				WriteLine("/");
			}
			else if (value is string)
				WriteEntry(name, "s", Escape((string)value));
			else if (type.IsEnum)
				WriteEntry(name, "e", type.AssemblyQualifiedName + "|" + Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture));
			else if (type.IsArray && type.GetElementType().IsPrimitive)
			{
				Array array = (Array)value;
				string[] items = new string[array.Length];
				for (int i = 0; i < items.Length; i++)
					items[i] = Convert.ToString(array.GetValue(i), CultureInfo.InvariantCulture);
				if (type.GetElementType() == typeof(double))
					for (int i = 0; i < items.Length; i++)
						items[i] = ((double)array.GetValue(i)).ToString("R", CultureInfo.InvariantCulture);
				WriteEntry(name, "a", type.GetElementType().AssemblyQualifiedName + "|" + string.Join(" ", items));
			}
			else
			{
				TypeConverter converter = TypeDescriptor.GetConverter(type);
				if (!converter.CanConvertTo(typeof(string)) || !converter.CanConvertFrom(typeof(string)))
					throw new NotSupportedException("The chart cannot store a " + type.FullName + ".");
				WriteEntry(name, "t", type.AssemblyQualifiedName + "|" + Escape(converter.ConvertToInvariantString(value)));
			}
		}

		private object Read(string name, object value, object defaultValue, ObjFlags flags)
		{
			string s = ReadEntry(name);
			if (s == null)
				return (flags & ObjFlags.Remove) != 0 ? null : (value is IPersistable ? value : defaultValue);
			char kind = s[0];
			string body = s.Substring(2);
			switch (kind)
			{
				case 'n':
					return null;
				case 's':
					return Unescape(body);
				case 'o':
				{
					Type type = FindType(body);
					object obj = value;
					if (obj == null || (flags & ObjFlags.New) != 0 || obj.GetType() != type)
						obj = Activator.CreateInstance(type, true);
					m_depth++;
					((IPersistable)obj).Serialize(false, this);
					m_depth--;
					string end;
					// Entries this object did not read are skipped up to its end mark.
					int nested = 0;
					while ((end = ReadLine()) != null)
					{
						if (end == "/")
						{
							if (nested == 0)
								break;
							nested--;
						}
						else if (end.IndexOf('=') > 0 && end.Substring(end.IndexOf('=') + 1).StartsWith("o:", StringComparison.Ordinal))
							nested++;
					}
					return obj;
				}
				case 'e':
				{
					int bar = body.IndexOf('|');
					return Enum.ToObject(FindType(body.Substring(0, bar)), long.Parse(body.Substring(bar + 1), CultureInfo.InvariantCulture));
				}
				case 'a':
				{
					int bar = body.IndexOf('|');
					Type element = FindType(body.Substring(0, bar));
					string list = body.Substring(bar + 1);
					string[] items = list.Length == 0 ? new string[0] : list.Split(' ');
					Array array = Array.CreateInstance(element, items.Length);
					for (int i = 0; i < items.Length; i++)
						array.SetValue(Convert.ChangeType(items[i], element, CultureInfo.InvariantCulture), i);
					return array;
				}
				case 't':
				{
					int bar = body.IndexOf('|');
					Type type = FindType(body.Substring(0, bar));
					return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(Unescape(body.Substring(bar + 1)));
				}
				default:
					throw new FormatException("Unknown entry kind in chart file: " + kind);
			}
		}

		internal static Type FindType(string name)
		{
			Type type = Type.GetType(name, false);
			if (type != null)
				return type;
			string fullName = name.Split(',')[0].Trim();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(fullName, false);
				if (type != null)
					return type;
			}
			throw new TypeLoadException("Type not found: " + name);
		}
	}
}
