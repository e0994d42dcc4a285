namespace CyriRel
{
	/// <summary>
	/// The alignment codes of the align arrays passed to Output.PrintLine, in upper and lower case.
	/// </summary>
	public class AlignMode
	{
		public const char LEFT   = 'L';
		public const char left   = 'l';
		public const char RIGHT  = 'R';
		public const char right  = 'r';
		public const char CENTER = 'C';
		public const char center = 'c';

		private AlignMode()
		{
		}
	}
}
