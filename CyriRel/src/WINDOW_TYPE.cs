namespace CyriRel
{
	/// <summary>
	/// The kinds of MDI child window that WindowGenerator.CreateWindow builds.
	/// </summary>
	public enum WINDOW_TYPE
	{
		WORKSHEET,
		OUTPUT,
		GRAPH
	}
}
