using System.Collections;

namespace CyriRel
{
	/// <summary>
	/// Extract reads the selected group column from the worksheet and splits the selected X and Y
	/// columns by its items. Group items are compared as the data access layer gives them, trimmed
	/// and lowercased, with blank cells under "EMPTY".
	/// </summary>
	public class Extract
	{
		/// <summary>
		/// Returns the whole group column of the selection, one item per worksheet row.
		/// </summary>
		public static string[] Get_Group_String_Vector(BlockA.IDataAccessLayer dal, ISelectedData selectedData)
		{
			string[] groupVector;
			string groupName;
			dal.GetGroupColumn(selectedData.GetGroupColVar(), out groupVector, out groupName);
			return groupVector;
		}

		/// <summary>
		/// Returns the distinct items of the group column, in sorted order.
		/// </summary>
		public static string[] Group_Items(BlockA.IDataAccessLayer dal, ISelectedData selectedData, int groupColumn)
		{
			int[][] rowsOfItems;
			return dal.GrpItms(groupColumn, out rowsOfItems, true);
		}

		/// <summary>
		/// Returns the X column index, the X values in the rows of groupItem, and the name
		/// "column(item)".
		/// </summary>
		public static void Group_Data_X_Vector(BlockA.IDataAccessLayer dal, ISelectedData selectedData, string groupItem,
			out int column, out double[] dataVector, out string dataName)
		{
			column = selectedData.GetSelectedXIndex();
			Group_Data_Vector(dal, selectedData, column, groupItem, out dataVector, out dataName);
		}

		/// <summary>
		/// Returns the Y column index, the Y values in the rows of groupItem, and the name
		/// "column(item)".
		/// </summary>
		public static void Group_Data_Y_Vector(BlockA.IDataAccessLayer dal, ISelectedData selectedData, string groupItem,
			out int column, out double[] dataVector, out string dataName)
		{
			column = selectedData.GetSelectedYIndex();
			Group_Data_Vector(dal, selectedData, column, groupItem, out dataVector, out dataName);
		}

		private static void Group_Data_Vector(BlockA.IDataAccessLayer dal, ISelectedData selectedData, int column, string groupItem,
			out double[] dataVector, out string dataName)
		{
			double[] columnData;
			string columnName;
			dal.GetDataColumn(column, out columnData, out columnName);
			string[] groupVector = Get_Group_String_Vector(dal, selectedData);

			// Rows keep their worksheet order, so X and Y taken for the same item stay paired.
			// Rows past the end of the data column hold no value and are left out.
			ArrayList values = new ArrayList();
			for (int row = 0; row < groupVector.Length && row < columnData.Length; row++)
			{
				if (groupVector[row] == groupItem)
					values.Add(columnData[row]);
			}
			dataVector = (double[])values.ToArray(typeof(double));
			dataName = columnName + "(" + groupItem + ")";
		}
	}
}
