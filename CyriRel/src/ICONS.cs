namespace CyriRel
{
	/// <summary>
	/// Image indices used by CyriRelForm. WORKSHEET, OUTPUT and GRAPH index imageList1 (the
	/// navigation list, in the order WindowGenerator uses); ARROW and HIGHLIGHTED_ARROW index
	/// menuIconsImageList (the Panels toolbar button: ARROW while the panels are shown, as the
	/// designer sets it, HIGHLIGHTED_ARROW while they are hidden).
	/// </summary>
	public enum ICONS
	{
		WORKSHEET = 0,
		OUTPUT = 1,
		GRAPH = 2,
		HIGHLIGHTED_ARROW = 0,
		ARROW = 1
	}
}
