using System.Windows.Forms;
using FarPoint.Win.Spread; 
using FarPoint.Win.Spread.Model;

namespace BlockA
{
    /// <summary>
    /// Provides data access to the ProUCL data worksheet.
    /// 
    /// Supports the disassociation of data access from the actual ProUCL worksheet.
    /// The underlying data for the Worksheet class is retrieved from a public source,
    /// which is an instance of this class (an IDataAccessLayer implementation).
    /// </summary>
    public interface IDataAccessLayer
    {
        /// <summary>
        /// Every doRefresh flag asks the implementation to reread worksheet state before answering.
        /// </summary>
        int[] NEColIndices(bool doRefresh);
        string[] CNames(int[] cArray, bool doRefresh);
        int[] CArray(int[] cArray, bool doRefresh);
        /// <summary>
        /// rArray returns, for each group item, the row indices that belong to it.
        /// </summary>
        string[] GrpItms(int grpCol, out int[][] rArray, bool doRefresh);

        void GetData(int[] cArray, int grpCol,
        out object[] objDataArray, out string[] mainVarNameArray, out string[] subVarNameArray, bool doRefresh);

        void GetData(int[] cArray, int[] dArray, int grpCol,
        out object[] objDataArray, out object[] objDetectArray, out string[] mainVarNameArray, out string[] subVarNameArray, bool doRefresh);

        void GetData(int col, int detCol, int grpCol, string itemName1, string itemName2,
        out string colName, out double[] dataArray1, out double[] detectArray1, out double[] dataArray2, out double[] detectArray2, bool doRefresh);

        void GetData(int col, int grpCol, string itemName1, string itemName2,
        out double[] dataArray1, out string dataName1, out double[] dataArray2, out string dataName2, bool doRefresh);

        void AddColumn(string columnName, double[] columnData);

        bool isValidColumnName(string columnName);

        bool isWorksheetEmpty(bool doRefresh);

        bool hasDetData(bool doRefresh);

        /// <summary>
        /// The procedures here call this once for the value column and once for the time column.
        /// </summary>
        void GetDataColumn(int column, out double[] dataArray, out string columnName);

        void GetDetectColumn(int column, out double[] dataArray);

        /// <summary>
        /// The group column is returned as strings, together with its header name.
        /// </summary>
        void GetGroupColumn(int column, out string[] groupArray, out string columnName);
    }
}
