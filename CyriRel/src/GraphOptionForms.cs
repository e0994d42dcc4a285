/*
 * Options dialogs for the graph jobs, built like the statistics dialogs: each constructor picks
 * its keys by GUITYPE and stacks ConfLevelBaseForm rows in call order, and any other GUITYPE
 * throws with UNKNOWN_GUITYPE.
 */
using System;

namespace CyriRel
{
	/// <summary>
	/// Box plot options: individual or group plots, the display colours and up to four labelled
	/// horizontal lines.
	/// </summary>
	public class BoxPlot_AddLineForm : ConfLevelBaseForm
	{
		/// <summary>
		/// The box plot dialog stacks two flag pairs, a caption and four line rows. AddFlags must
		/// run first so that the caption sits between the flags and the lines.
		/// </summary>
		public BoxPlot_AddLineForm(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Box Plot Options")
		{
			switch (guiType)
			{
				case GUITYPE.G_BOX_PLOT_FULL:
					AddFlags(VAR.b_GF_BOXPLOT_FULL_GRP_FLAG, VAR.b_GF_BOXPLOT_FULL_BW_FLAG);
					// Each line writes its check box key on OK even when the line is off. Its
					// label and value are checked and written only while the box is ticked, so an
					// unticked line with an empty label does not block OK, and its stored label
					// and value stay unchanged.
					AddLine(VAR.b_GF_BOXPLOT_FULL_CheckBox1, VAR.t_GF_BOXPLOT_FULL_Label1, VAR.d_GF_BOXPLOT_FULL_Value1, "Line 1");
					AddLine(VAR.b_GF_BOXPLOT_FULL_CheckBox2, VAR.t_GF_BOXPLOT_FULL_Label2, VAR.d_GF_BOXPLOT_FULL_Value2, "Line 2");
					AddLine(VAR.b_GF_BOXPLOT_FULL_CheckBox3, VAR.t_GF_BOXPLOT_FULL_Label3, VAR.d_GF_BOXPLOT_FULL_Value3, "Line 3");
					AddLine(VAR.b_GF_BOXPLOT_FULL_CheckBox4, VAR.t_GF_BOXPLOT_FULL_Label4, VAR.d_GF_BOXPLOT_FULL_Value4, "Line 4");
					break;
				case GUITYPE.G_BOX_PLOT_WND:
					AddFlags(VAR.b_GF_BOXPLOT_WND_GRP_FLAG, VAR.b_GF_BOXPLOT_WND_BW_FLAG);
					AddLine(VAR.b_GF_BOXPLOT_WND_CheckBox1, VAR.t_GF_BOXPLOT_WND_Label1, VAR.d_GF_BOXPLOT_WND_Value1, "Line 1");
					AddLine(VAR.b_GF_BOXPLOT_WND_CheckBox2, VAR.t_GF_BOXPLOT_WND_Label2, VAR.d_GF_BOXPLOT_WND_Value2, "Line 2");
					AddLine(VAR.b_GF_BOXPLOT_WND_CheckBox3, VAR.t_GF_BOXPLOT_WND_Label3, VAR.d_GF_BOXPLOT_WND_Value3, "Line 3");
					AddLine(VAR.b_GF_BOXPLOT_WND_CheckBox4, VAR.t_GF_BOXPLOT_WND_Label4, VAR.d_GF_BOXPLOT_WND_Value4, "Line 4");
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}

		/// <summary>
		/// The caption is added last, so it sits directly above the first line row.
		/// </summary>
		private void AddFlags(VAR groupFlag, VAR bwFlag)
		{
			AddFlag(groupFlag, "Graphs by Group", "Individual Graphs", "Group Graphs");
			AddFlag(bwFlag, "Graphical Display Options", "Color Gradient", "For Export (BW Printers)");
			AddCaption("Add Horizontal Lines (Label, Value)");
		}
	}

	/// <summary>
	/// Histogram options: individual or group histograms and the display colours.
	/// </summary>
	public class GroupForm : ConfLevelBaseForm
	{
		public GroupForm(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Histogram Options")
		{
			switch (guiType)
			{
				// A stored flag that is not a bool shows as its first, false, button, here
				// Individual Graphs or Color Gradient.
				case GUITYPE.HISTOGRAM:
					AddFlag(VAR.b_HISTO_GRP_FLAG, "Graphs by Group", "Individual Graphs", "Group Graphs");
					AddFlag(VAR.b_HISTO_BW_FLAG, "Graphical Display Options", "Color Gradient", "For Export (BW Printers)");
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}
	}

	/// <summary>
	/// Multiple Q-Q plot options for full data: the regression line and the display colours.
	/// </summary>
	public class SlopeLineForm : ConfLevelBaseForm
	{
		public SlopeLineForm(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Multiple Q-Q Plot Options")
		{
			switch (guiType)
			{
				// The two flags are stored as the Tag of the checked button, so OK always writes a
				// bool.
				case GUITYPE.MQQ_FULL:
					AddFlag(VAR.b_MQQ_FULL_SLOPELINE, "Display Regression Lines", "Do Not Display", "Display Regression Lines");
					AddFlag(VAR.b_MQQ_FULL_BW_FLAG, "Graphical Display Options", "Color Gradient", "For Export (BW Printers)");
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}
	}

	/// <summary>
	/// Multiple Q-Q plot options for data with non-detects: how the non-detects are shown
	/// (codes 1 to 3), the regression line and the display colours.
	/// </summary>
	public class DL2_SlopelineForm : ConfLevelBaseForm
	{
		public DL2_SlopelineForm(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Multiple Q-Q Plot Options")
		{
			switch (guiType)
			{
				case GUITYPE.MQQ_WND:
					// Codes 1 to 3 with default index 1: a stored code of 0 or 4 matches no
					// button, so "Display Non-Detects at Detection Limit" is checked and OK stores
					// 2.
					AddChoice(VAR.i_MQQ_WND_ND_CODE, "Non-Detects", new object[] { 1, 2, 3 }, new string[] {
						"Do Not Display Non-Detects",
						"Display Non-Detects at Detection Limit",
						"Display Non-Detects at DL/2" }, 1);
					AddFlag(VAR.b_MQQ_WND_SLOPELINE, "Display Regression Lines", "Do Not Display", "Display Regression Lines");
					AddFlag(VAR.b_MQQ_WND_BW_FLAG, "Graphical Display Options", "Color Gradient", "For Export (BW Printers)");
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}
	}
}
