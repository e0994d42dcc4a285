// A plain stand-in for the commercial chart engine: what Chart writes to and reads from its file
// (Export and Import in the Native format; the graph window's .gst files).
using System;
using System.Collections.Generic;
using System.Drawing;
using SysaVo.ChartFX.Base;
using SysaVo.ChartFX.Borders;
using SysaVo.ChartFX.Extensions;

namespace SysaVo.ChartFX
{
	public partial class Chart
	{
		internal override void WriteChart(PlainPersist pb)
		{
			Serialize(true, pb);
		}

		internal override void ReadChart(PlainPersist pb)
		{
			pb.Flags = PersistFlag.FreshWithExtensions;
			Serialize(false, pb);
		}

		private void Serialize(bool bWrite, PlainPersist pb)
		{
			// Settings.
			int gallery = (int)m_gallery, scheme = (int)Scheme, axesStyle = (int)AxesStyle, markerShape = (int)MarkerShape;
			int markerSize = MarkerSize, lineWidth = LineWidth, labelAlign = (int)PointLabelAlign, labelAngle = PointLabelAngle;
			int smooth = (int)SmoothFlags, fileMask = (int)FileMask;
			bool chart3D = Chart3D, view3D = View3D, pointLabels = PointLabels, showTips = ShowTips, allowEdit = AllowEdit;
			bool contextMenus = ContextMenus, serLegBox = SerLegBox, userLegendBox = UserLegendBox, dataEditor = DataEditor;
			bool toolBar = m_toolBar.Visible, menuBar = m_menuBar.Visible, highlight = m_highlight.Enabled;
			Color backColor = BackColor, insideColor = InsideColor, pageColor = PageColor;
			string palette = Palette, labelMask = PointLabelMask, tipMask = TipMask, designTimeData = DesignTimeData;
			pb.Serialize("Gallery", ref gallery, (int)Gallery.Bar);
			pb.Serialize("Chart3D", ref chart3D, false);
			pb.Serialize("View3D", ref view3D, false);
			pb.Serialize("BackColor", ref backColor, Color.White);
			pb.Serialize("InsideColor", ref insideColor, Color.White);
			pb.Serialize("PageColor", ref pageColor, Color.White);
			pb.Serialize("Palette", ref palette, "Default.Windows");
			pb.Serialize("Scheme", ref scheme, 0);
			pb.Serialize("AxesStyle", ref axesStyle, 0);
			pb.Serialize("MarkerShape", ref markerShape, (int)MarkerShape.Rectangle);
			pb.Serialize("MarkerSize", ref markerSize, 2);
			pb.Serialize("LineWidth", ref lineWidth, 1);
			pb.Serialize("PointLabels", ref pointLabels, false);
			pb.Serialize("PointLabelMask", ref labelMask, null);
			pb.Serialize("PointLabelAlign", ref labelAlign, 0);
			pb.Serialize("PointLabelAngle", ref labelAngle, 0);
			pb.Serialize("TipMask", ref tipMask, null);
			pb.Serialize("ShowTips", ref showTips, true);
			pb.Serialize("AllowEdit", ref allowEdit, false);
			pb.Serialize("ContextMenus", ref contextMenus, true);
			pb.Serialize("SmoothFlags", ref smooth, 0);
			pb.Serialize("SerLegBox", ref serLegBox, false);
			pb.Serialize("UserLegendBox", ref userLegendBox, false);
			pb.Serialize("DataEditor", ref dataEditor, false);
			pb.Serialize("ToolBar", ref toolBar, false);
			pb.Serialize("MenuBar", ref menuBar, false);
			pb.Serialize("Highlight", ref highlight, true);
			pb.Serialize("FileMask", ref fileMask, 0);
			pb.Serialize("DesignTimeData", ref designTimeData, null);
			Font = (Font)pb.Serialize("Font", Font, System.Windows.Forms.Control.DefaultFont, ObjFlags.IsTypeConverter);
			if (!bWrite)
			{
				m_galleryObj = null;
				m_gallery = (Gallery)gallery;
				Chart3D = chart3D;
				View3D = view3D;
				BackColor = backColor;
				InsideColor = insideColor;
				PageColor = pageColor;
				Palette = palette;
				Scheme = (Scheme)scheme;
				AxesStyle = (AxesStyle)axesStyle;
				MarkerShape = (MarkerShape)markerShape;
				MarkerSize = (short)markerSize;
				LineWidth = (short)lineWidth;
				PointLabels = pointLabels;
				PointLabelMask = labelMask;
				PointLabelAlign = (LabelAlign)labelAlign;
				PointLabelAngle = (short)labelAngle;
				TipMask = tipMask;
				ShowTips = showTips;
				AllowEdit = allowEdit;
				ContextMenus = contextMenus;
				SmoothFlags = (SmoothFlags)smooth;
				SerLegBox = serLegBox;
				UserLegendBox = userLegendBox;
				DataEditor = dataEditor;
				m_toolBar.Visible = toolBar;
				m_menuBar.Visible = menuBar;
				m_highlight.Enabled = highlight;
				FileMask = (FileMask)fileMask;
				DesignTimeData = designTimeData;
			}

			// Background and border.
			GradientBackground gradient = BackObject as GradientBackground;
			int gradientType = gradient != null ? (int)gradient.Type : -1;
			Color gradientFrom = gradient != null ? gradient.ColorFrom : Color.Empty, gradientTo = gradient != null ? gradient.ColorTo : Color.Empty;
			Color borderColor = BorderObject != null ? BorderObject.Color : Color.Black;
			pb.Serialize("Gradient", ref gradientType, -1);
			pb.Serialize("GradientFrom", ref gradientFrom, Color.Empty);
			pb.Serialize("GradientTo", ref gradientTo, Color.Empty);
			pb.Serialize("BorderColor", ref borderColor, Color.Black);
			if (!bWrite)
			{
				BackObject = gradientType < 0 ? null : new GradientBackground((GradientType)gradientType) { ColorFrom = gradientFrom, ColorTo = gradientTo };
				if (BorderObject != null)
					BorderObject.Color = borderColor;
			}

			// Axes, titles, constant lines.
			int axes = Axis.Count;
			pb.Serialize("AxisCount", ref axes, 3);
			for (int i = 0; i < axes; i++)
				pb.Serialize("Axis" + i, Axis[i], null);
			m_titles.Serialize(bWrite, pb, "Title");
			m_constantLines.Serialize(bWrite, pb, "ConstantLine");

			// Data.
			int nSeries = m_raw.Series, nPoints = m_raw.Points;
			pb.Serialize("NSeries", ref nSeries, 0);
			pb.Serialize("NValues", ref nPoints, 0);
			double[] values = new double[nSeries * nPoints], xValues = new double[nSeries * nPoints];
			if (bWrite)
				for (int s = 0; s < nSeries; s++)
					for (int p = 0; p < nPoints; p++)
					{
						values[s * nPoints + p] = m_raw.Get(false, s, p);
						xValues[s * nPoints + p] = m_raw.Get(true, s, p);
					}
			values = (double[])pb.Serialize("Values", values, null);
			xValues = (double[])pb.Serialize("XValues", xValues, null);
			string[] serLeg = m_serLeg.ToArray();
			int legends = serLeg.Length;
			pb.Serialize("SerLegCount", ref legends, 0);
			if (!bWrite)
				serLeg = new string[legends];
			for (int i = 0; i < legends; i++)
				pb.Serialize("SerLeg" + i, ref serLeg[i], "");
			if (!bWrite)
			{
				if (values == null || xValues == null || values.Length != nSeries * nPoints || xValues.Length != nSeries * nPoints)
					throw new FormatException("The chart file's data do not match its size.");
				m_raw.OpenData(COD.Values | COD.XValues, nSeries, nPoints);
				for (int s = 0; s < nSeries; s++)
					for (int p = 0; p < nPoints; p++)
					{
						m_raw.Set(false, s, p, values[s * nPoints + p]);
						m_raw.Set(true, s, p, xValues[s * nPoints + p]);
					}
				m_serLeg.Set(serLeg);
			}
			m_series.Serialize(bWrite, pb, "Series");
			pb.Serialize("Points", m_points, null);

			// Legend boxes.
			int serDocked = (int)m_serLegBox.Docked, serAlignment = (int)m_serLegBox.Alignment;
			Color serText = m_serLegBox.TextColor;
			int userDocked = (int)m_userLegendBox.Docked, userAlignment = (int)m_userLegendBox.Alignment, userBorder = (int)m_userLegendBox.ToolBorder;
			int userItems = m_userLegendBox.Item.Count;
			pb.Serialize("SerLegBoxDocked", ref serDocked, (int)Docked.Right);
			pb.Serialize("SerLegBoxAlignment", ref serAlignment, 0);
			pb.Serialize("SerLegBoxTextColor", ref serText, Color.Black);
			m_serLegBox.Font = (Font)pb.Serialize("SerLegBoxFont", m_serLegBox.Font, null, ObjFlags.IsTypeConverter);
			pb.Serialize("UserLegendBoxDocked", ref userDocked, (int)Docked.Bottom);
			pb.Serialize("UserLegendBoxAlignment", ref userAlignment, 0);
			pb.Serialize("UserLegendBoxBorder", ref userBorder, (int)ToolBorder.Single);
			pb.Serialize("UserLegendItemCount", ref userItems, 0);
			if (!bWrite)
			{
				m_serLegBox.Docked = (Docked)serDocked;
				m_serLegBox.Alignment = (ToolAlignment)serAlignment;
				m_serLegBox.TextColor = serText;
				m_userLegendBox.Docked = (Docked)userDocked;
				m_userLegendBox.Alignment = (ToolAlignment)userAlignment;
				m_userLegendBox.ToolBorder = (ToolBorder)userBorder;
				m_userLegendBox.Item.SetCount(userItems);
			}
			for (int i = 0; i < userItems; i++)
			{
				UserLegendBoxItem item = m_userLegendBox.Item[i];
				string label = item.Label;
				Color color = item.Color, border = item.BorderColor;
				int shape = (int)item.MarkerShape, effect = (int)item.BorderEffect;
				pb.Serialize("UserLegendLabel" + i, ref label, "");
				pb.Serialize("UserLegendColor" + i, ref color, Color.Black);
				pb.Serialize("UserLegendBorderColor" + i, ref border, Color.Black);
				pb.Serialize("UserLegendMarker" + i, ref shape, (int)MarkerShape.Rectangle);
				pb.Serialize("UserLegendEffect" + i, ref effect, 0);
				if (!bWrite)
				{
					item.Label = label;
					item.Color = color;
					item.BorderColor = border;
					item.MarkerShape = (MarkerShape)shape;
					item.BorderEffect = (BorderEffect)effect;
				}
			}

			// The tool bar's commands, then the extensions that keep a state, with the gallery of
			// one of them if it draws the chart. Extensions read back are added last: adding one
			// attaches it, and an add-on the chart does not license stops the import there.
			int[] toolBarIds = (int[])pb.Serialize("ToolBarCommands", m_toolBar.ToArray(), null);
			if (!bWrite)
				m_toolBar.Set(toolBarIds);
			List<object> extensions = new List<object>();
			foreach (object extension in m_extensions)
				if (extension is IPersistable)
					extensions.Add(extension);
			int count = extensions.Count, galleryIndex = extensions.IndexOf(m_galleryObj);
			pb.Serialize("ExtensionCount", ref count, 0);
			pb.Serialize("GalleryExtension", ref galleryIndex, -1);
			if (bWrite)
			{
				for (int i = 0; i < count; i++)
					pb.Serialize("Extension" + i, extensions[i], null);
				return;
			}
			List<object> read = new List<object>();
			for (int i = 0; i < count; i++)
				read.Add(pb.Serialize("Extension" + i, null, null, ObjFlags.New));
			foreach (object extension in read)
				if (extension != null && !(extension is IExtensionX))
					m_extensions.Add(extension);
			foreach (object extension in read)
				if (extension is IExtensionX)
					m_extensions.Add(extension);
			if (galleryIndex >= 0 && galleryIndex < read.Count)
				GalleryObj = read[galleryIndex];
		}
	}
}
