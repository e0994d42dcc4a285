// A plain stand-in for the commercial chart engine: commands, the command bar and the tool bar.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX
{
	/// <summary>The ids of a command's sub-commands.</summary>
	public partial class SubCommandIDCollection
	{
		internal readonly List<int> m_ids = new List<int>();

		public int Count
		{
			get { return m_ids.Count; }
		}

		public int this[int index]
		{
			get { return m_ids[index]; }
			set { m_ids[index] = value; }
		}
	}

	/// <summary>A command of the chart, known by its id.</summary>
	public partial class Command : ICommand
	{
		private readonly CommandBar m_bar;
		private readonly SubCommandIDCollection m_subCommands = new SubCommandIDCollection();
		private bool m_enabled = true;
		private bool m_checked;
		private string m_text = "";

		internal Command(CommandBar bar, int id)
		{
			m_bar = bar;
			ID = id;
			Picture = -1;
		}

		public int ID { get; private set; }

		public bool Enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; m_bar.SetDirty(); }
		}

		public bool Checked
		{
			get { return m_checked; }
			set { m_checked = value; m_bar.SetDirty(); }
		}

		public string Text
		{
			get { return m_text; }
			set { m_text = value ?? ""; m_bar.SetDirty(); }
		}

		public int Picture { get; set; }

		public CommandStyle Style { get; set; }

		public SubCommandIDCollection SubCommandID
		{
			get { return m_subCommands; }
		}

		/// <summary>Inserts count sub-command places (id 0) at index.</summary>
		public void InsertSubCommands(int count, int index)
		{
			for (int i = 0; i < count; i++)
				m_subCommands.m_ids.Insert(index, 0);
			m_bar.SetDirty();
		}

		public void RemoveSubCommand(int index)
		{
			m_subCommands.m_ids.RemoveAt(index);
			m_bar.SetDirty();
		}

		/// <summary>The index of a sub-command id, or -1.</summary>
		public int FindSubCommandID(int id)
		{
			return m_subCommands.m_ids.IndexOf(id);
		}
	}

	/// <summary>The chart's commands. A command is made when its id is first asked for.</summary>
	public partial class CommandBar : ICommandBar
	{
		/// <summary>Ids from here up are reserved by extensions.</summary>
		internal const int FirstReservedID = 0x10000;

		private readonly Chart m_chart;
		private readonly List<Command> m_commands = new List<Command>();
		private readonly List<Bitmap> m_pictures = new List<Bitmap>();
		private readonly CommandPainter m_painter;
		private int m_nextReserved = FirstReservedID;
		private bool m_ignoreDirty;

		internal CommandBar(Chart chart)
		{
			m_chart = chart;
			m_painter = new CommandPainter(chart);
		}

		internal bool Dirty { get; set; }

		internal void SetDirty()
		{
			if (!m_ignoreDirty)
				Dirty = true;
		}

		internal IEnumerable<Command> Commands
		{
			get { return m_commands; }
		}

		internal Bitmap GetPicture(int index)
		{
			return index >= 0 && index < m_pictures.Count ? m_pictures[index] : null;
		}

		public Command this[int id]
		{
			get
			{
				foreach (Command command in m_commands)
					if (command.ID == id)
						return command;
				return AddCommand(id);
			}
		}

		public Command AddCommand(int id)
		{
			Command command = new Command(this, id);
			m_commands.Add(command);
			SetDirty();
			return command;
		}

		/// <summary>Keeps a picture for commands; returns its index.</summary>
		public int AddPicture(Bitmap bitmap)
		{
			m_pictures.Add(new Bitmap(bitmap));
			return m_pictures.Count - 1;
		}

		bool ICommandBar.IgnoreDirty
		{
			get { return m_ignoreDirty; }
			set { m_ignoreDirty = value; }
		}

		/// <summary>Reserves count command ids for an extension; returns the first.</summary>
		int ICommandBar.ReserveCommands(int count)
		{
			int first = m_nextReserved;
			m_nextReserved += count;
			return first;
		}

		internal bool IsReserved(int id)
		{
			return id >= FirstReservedID && id < m_nextReserved;
		}

		/// <summary>The command at a position; the stand-in places each command at its id.</summary>
		ICommand ICommandBar.GetCommandFromPos(int pos)
		{
			return this[pos];
		}

		CommandPainter ICommandBar.Painter
		{
			get { return m_painter; }
		}

		/// <summary>
		/// Opens the command's menu at a point of a control: one entry for each palette colour. The
		/// handler gets the index of the entry chosen.
		/// </summary>
		void ICommandBar.PushCommand(Control control, int pos, ICommand command, Point point, CommandEventHandler handler, CommandMenuFlags flags)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			Color[] colors = m_chart.GetPaletteColors();
			for (int i = 0; i < colors.Length; i++)
			{
				Bitmap swatch = new Bitmap(16, 16);
				using (Graphics g = Graphics.FromImage(swatch))
					g.Clear(colors[i]);
				int index = i;
				menu.Items.Add(colors[i].Name, swatch, delegate { handler(this, new CommandsEventArgs(index)); });
			}
			menu.Closed += delegate { menu.BeginInvoke(new MethodInvoker(menu.Dispose)); };
			menu.Show(control, point);
		}
	}

	/// <summary>What CommandPainter.Paint needs to paint a command.</summary>
	public partial class CommandPaint
	{
		public Brush brushBack;

		public CommandPaint()
		{
		}
	}

	/// <summary>Paints a command in a control: the colour it stands for.</summary>
	public partial class CommandPainter
	{
		private readonly Chart m_chart;

		internal CommandPainter(Chart chart)
		{
			m_chart = chart;
		}

		/// <summary>
		/// Paints the colour of palette entry "selected" in rc, or the colour param (ARGB) when
		/// no entry is selected.
		/// </summary>
		public void Paint(ICommandBar bar, Graphics g, ref Rectangle rc, CommandPaintFlags flags, ICommand command,
			HiliteFlags hilite, ref CommandPaint paint, int selected, int param)
		{
			Color[] colors = m_chart.GetPaletteColors();
			Color color = selected >= 0 && selected < colors.Length ? colors[selected] : Color.FromArgb(param);
			if (paint != null && paint.brushBack != null)
				g.FillRectangle(paint.brushBack, rc);
			Rectangle swatch = rc;
			swatch.Inflate(-2, -2);
			using (SolidBrush brush = new SolidBrush(color))
				g.FillRectangle(brush, swatch);
			g.DrawRectangle(SystemPens.WindowText, swatch.X, swatch.Y, swatch.Width - 1, swatch.Height - 1);
		}
	}

	/// <summary>The chart's tool bar: the ids of the commands on it, in order.</summary>
	public partial class ChartToolBar : IToolBar
	{
		private readonly List<int> m_ids = new List<int>();

		public bool Visible { get; set; }

		public bool Dirty { get; set; }

		public int Length
		{
			get { return m_ids.Count; }
		}

		public int this[int index]
		{
			get { return m_ids[index]; }
			set { m_ids[index] = value; Dirty = true; }
		}

		/// <summary>Inserts an empty place (id 0) at index.</summary>
		public void InsertAt(int index)
		{
			m_ids.Insert(index, 0);
			Dirty = true;
		}

		public void RemoveAt(int index)
		{
			m_ids.RemoveAt(index);
			Dirty = true;
		}

		internal int[] ToArray()
		{
			return m_ids.ToArray();
		}

		internal void Set(int[] ids)
		{
			m_ids.Clear();
			if (ids != null)
				m_ids.AddRange(ids);
		}
	}
}
