/*
 * Defines a custom chart study that carries caller-supplied text and an optional colour. The
 * colour falls back to a default until one is set, and Persist saves interactivity, visibility and
 * colour after the base settings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Statistical.WinForms {
[
	TypeConverterAttribute(typeof(InstanceDescriptorConverter))
]
public sealed class StudyCustom: StudyInteractive, IStudy {
	private Color iColor;

	[
	NotifyParentProperty (true)
	]
	public Color Color {
		get {
			// An empty stored colour means none was chosen, so the default is returned; assigning
			// Color.Empty restores that fallback.
			if (iColor.IsEmpty) {
				return GetDefaultColor ();
			} else {
				return iColor;
			}
		}
		set {
			iColor = value;
		}
	}

	Color IStudy.Color {
		get {
			return Color;
		}
	}

// methods

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public StudyCustom (): base () {
		// The id-only constructor leaves these flags as the base sets them. Persist restores
		// Interactive and Visible when settings are loaded.
		iSet = true;
		iIsSerie = false;
		iInteractive = false;
	}

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public StudyCustom (int id): base (id) {
	}

	/// <summary>
	/// Text-bearing constructors mark the study as set, not a series and not interactive.
	/// </summary>
	public StudyCustom (int id, String text): base (StudyType.Custom, id) {
		iSet = true;
		iIsSerie = false;
		iInteractive = false;
		iText = text;
	}

	public StudyCustom (StudyLocation location, String text): base (StudyType.Custom, location) {
		iSet = true;
		iIsSerie = false;
		iInteractive = false;
		iText = text;
	}

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public bool ShouldSerializeColor () {
		// Only an explicitly assigned colour is written out, matching the empty default Persist
		// uses.
		return !iColor.IsEmpty;
	}

	internal override void Persist (bool persisting, IPersistBase p) {
		base.Persist (persisting, p);
		p.Serialize("Interactive", ref iInteractive, true);
		p.Serialize("Visible", ref iVisible, true);
		// Color.Empty means the default colour is used.
		p.Serialize("Color", ref iColor, Color.Empty);
	}
}
}
