// The host's part: a form with a chart of a few values. "Wizard..." hands the chart to the
// wizard, and on Finish the chart takes the wizard's edited chart back.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Wizard;

namespace WizardExample
{
	public class ExampleForm : Form
	{
		private readonly Chart m_chart = new Chart();

		public ExampleForm()
		{
			Text = "Chart Wizard example";
			ClientSize = new Size(640, 480);
			m_chart.Dock = DockStyle.Fill;
			m_chart.Titles[0].Text = "Monthly rainfall (mm)";
			double[] values = { 61, 48, 52, 40, 35, 22 };
			m_chart.OpenData(COD.Values, 1, values.Length);
			for (int i = 0; i < values.Length; i++)
				m_chart.Value[0, i] = values[i];
			m_chart.CloseData(COD.Values);
			Button button = new Button { Text = "Wizard...", Dock = DockStyle.Bottom };
			button.Click += delegate { ShowWizard(); };
			Controls.Add(m_chart);
			Controls.Add(button);
		}

		private void ShowWizard()
		{
			MemoryStream current = new MemoryStream();
			m_chart.Export(FileFormat.Native, current);
			using (Wizard wizard = new Wizard())
			{
				wizard.LoadConfigFile(null, null);
				wizard.LoadCurrentChart(current, null);
				if (wizard.ShowDialog(this) != DialogResult.OK)
					return;
				MemoryStream edited = wizard.ExportSelectedChart();
				edited.Seek(0, SeekOrigin.Begin);
				m_chart.Import(FileFormat.Auto, edited);
			}
		}

		[STAThread]
		static void Main()
		{
			// The wizard reads its files from the folder the registry names (HKLM\Software\SysaVo\ChartFX,
			// PathName) or, without that key, from Wizard\ under the current directory.
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
			Application.Run(new ExampleForm());
		}
	}
}
