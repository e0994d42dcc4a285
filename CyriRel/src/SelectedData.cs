namespace CyriRel
{
	/// <summary>
	/// SelectedData holds what the user picked in a selection form. The list forms build it from
	/// the chosen columns, their detect columns, the group column and the chosen group items; the
	/// X/Y forms build it from one X column, one Y column and the group column. A group of -1
	/// means no group was chosen.
	/// </summary>
	public class SelectedData : ISelectedData
	{
		private int[] xColIndices = null;
		private int[] yColIndices = null;
		private int[] detectColIndices = null;
		private string[] groupItems = null;
		private int groupCol = -1;
		private int xIndex = -1;
		private int yIndex = -1;

		/// <summary>
		/// Built by the list forms. det is null when the variables have no matching detect
		/// columns, and groupItems is null when no items of the group were picked.
		/// </summary>
		public SelectedData(int[] x, int[] det, int group, string[] groupItems)
		{
			this.xColIndices = x;
			this.detectColIndices = det;
			this.groupCol = group;
			this.groupItems = groupItems;
		}

		/// <summary>
		/// Built by the X/Y forms. A y of -1 means no Y column was chosen.
		/// </summary>
		public SelectedData(int x, int y, int group)
		{
			this.xIndex = x;
			this.yIndex = y;
			this.groupCol = group;
			this.xColIndices = new int[] { x };
			this.yColIndices = new int[] { y };
		}

		public int[] GetXSelectedColIndices()
		{
			return xColIndices;
		}

		public int[] GetYSelectedColIndices()
		{
			return yColIndices;
		}

		public int[] GetDetectColIndices()
		{
			return detectColIndices;
		}

		/// <summary>
		/// The list forms' callers read the group through GetGroupColVar and the X/Y forms'
		/// callers through GetSelectedGroupIndex; both give the same column.
		/// </summary>
		public int GetGroupColVar()
		{
			return groupCol;
		}

		public int GetSelectedGroupIndex()
		{
			return groupCol;
		}

		public string[] GetSelectedGroupItems()
		{
			return groupItems;
		}

		public int GetSelectedXIndex()
		{
			return xIndex;
		}

		public int GetSelectedYIndex()
		{
			return yIndex;
		}
	}
}
