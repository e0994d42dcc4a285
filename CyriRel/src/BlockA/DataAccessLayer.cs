using System;
using System.Collections;
using FarPoint.Win.Spread;

namespace BlockA
{
	/// <summary>
	/// Summary description for DataAccessLayer.
	/// </summary>
	public class DataAccessLayer : IDataAccessLayer
	{
		//pvt members
		FarPoint.Win.Spread.SheetView sheetView;
		int lastNonEmptyColIndex = -1;
		int lastNonEmptyRowIndex = -1;
		private const string EMPTY_STRING_VALUE="EMPTY";
		private const string DETECT_IDENTIFIER="d_";
		private const double MISSING_DATA_VALUE=1e+31;
		private const double MISSING_DETECT_VALUE=0d;


		public DataAccessLayer(FarPoint.Win.Spread.SheetView sheetView)
		{
			this.sheetView=sheetView;
		}
		
		//To refresh data
		public void Refresh()
		{
			lastNonEmptyColIndex=sheetView.GetLastNonEmptyColumn(NonEmptyItemFlag.Data);
			lastNonEmptyRowIndex=sheetView.GetLastNonEmptyRow(NonEmptyItemFlag.Data);
		}

		//Get column indices of non-empty columns
		public int[] NEColIndices(bool doRefresh)
		{	
			if(doRefresh)
				Refresh();
				
			ArrayList settings=new ArrayList();
			// lastNonEmptyColIndex is -1 until Refresh runs, so with doRefresh=false on a new
			// instance this returns an empty array.
			for(int col=0;col<=lastNonEmptyColIndex;col++)
			{
				if(!isColumnEmpty(col))
					settings.Add(col);
			}
			int[] colIndicesArray=new int[settings.Count];
			for(int i=0;i<settings.Count;i++)
				colIndicesArray[i]=(int)settings[i];

			return colIndicesArray;
		}
		
		//Given column indicies,get corresponding column names
		public string[] CNames(int[] cArray,bool doRefresh)
		{
			if(doRefresh)
				Refresh();
				
			string[] cNamesArray=new string[cArray.Length];
			for(int i=0;i<cArray.Length;i++)
				cNamesArray[i]=CName(cArray[i]);
			
			return cNamesArray;
		}

		//Total count of each col
		public int[] CArray(int[] cArray,bool doRefresh)
		{
			if(doRefresh)
				Refresh();
				
			int[] colSizeArray=new int[cArray.Length];
			for(int i=0;i<cArray.Length;i++)
			{
				int col=cArray[i];
				colSizeArray[i]=CSize(col);
			}
			return colSizeArray;
		}
		
		//Given a groupping column (by index), get the unique items from that column.
		public string[] GrpItms(int grpCol,out int[][] rArray,bool doRefresh)
		{
			if(doRefresh)
				Refresh();

			rArray=null;
			string[] grpItmArray=null;
			// SortedList keeps the keys in ordinal sorted order, so group order is stable across
			// calls. The row lists keep ascending sheet order.
			SortedList sortedList=new SortedList();
			int cSize=CSize(grpCol);
			// Only rows up to the last real value in the grouping column are grouped, so data rows
			// below that point are left out of every group.
			for(int row=0;row<cSize;row++)
			{
				object obj=sheetView.Models.Data.GetValue(row,grpCol);

				// Blank and null cells are grouped under this placeholder key, so they form their
				// own group instead of being dropped.
				string key=EMPTY_STRING_VALUE;
				if(isObjectADataValue(obj))
					key=obj.ToString().Trim().ToLower();

				
				if(!sortedList.ContainsKey(key))
					sortedList[key]=new ArrayList();
				
				((ArrayList)sortedList[key]).Add(row);
			}

			//assigning to return variables and converting ArrayList to string[]
			int size=sortedList.Count;
			grpItmArray=new string[size];
			rArray=new int[size][];
			for(int index=0;index<size;index++)
			{
				grpItmArray[index]=(string)sortedList.GetKey(index);				
				ArrayList rowList=(ArrayList)sortedList.GetByIndex(index);
				rArray[index]=new int[rowList.Count];
				for(int i=0;i<rowList.Count;i++)
					rArray[index][i]=(int)rowList[i];					
			}
			return grpItmArray;
		}
		

		//Given (1) track of column indices array for data, and 
		//(2) optional col index of groupping column, 
		//return the df arrays for variable data, detect flags 
		//as well as the variable names and subvariable names.
		public void GetData(int[] cArray,int grpCol,out object[] objDataArray,out string[] mainVarNameArray,out string[] subVarNameArray,bool doRefresh)
		{
			object[] objDetectArray;
			GetData(cArray,null,grpCol,out objDataArray,out objDetectArray,out mainVarNameArray,out subVarNameArray,doRefresh);
		}

		//Same as above, except that it supports a non-null dArray too
		public void GetData(int[] cArray,int[] dArray,int grpCol,out object[] objDataArray,out object[] objDetectArray,out string[] mainVarNameArray,out string[] subVarNameArray,bool doRefresh)
		{
			if(doRefresh)
				Refresh();

			bool doDetects=(dArray!=null);

			objDetectArray=null;
			
			//(1) If no grouping column is selected, then we can return
			//properly sized arrays for objDataArray, mainVarNameArray, 
			//and subVarNameArray without further processing.
			if(grpCol==-1)
			{
				int numOfCols=cArray.Length;
				objDataArray=new object[numOfCols];
				mainVarNameArray=new string[numOfCols];
				subVarNameArray=new string[numOfCols];
				
				if(doDetects)
				{
					objDetectArray=new object[numOfCols];
				}
				
				for(int i=0;i<numOfCols;i++)
				{
					int colIndex=cArray[i];
					double[] rawData=NumData(colIndex);
					objDataArray[i]=(object)rawData;
					
					if(doDetects)
					{
						// dArray[i] is the detect column paired with cArray[i], so both arrays
						// must be the same length.
						int dIndex=dArray[i];
						double[] detColArray=DetData(dIndex);
						objDetectArray[i]=detColArray;
					}
						
					
					mainVarNameArray[i]=CName(colIndex);
					subVarNameArray[i]="";
				}

				return;
			}

			//(2) If a grouping column is selected (grpCol>=0), then we 
			//must take more steps that may not be obvious at first glance.
			string[] grpItmArray=null;
			int[][] rowsOfGrpItem=null;
			grpItmArray=GrpItms(grpCol,out rowsOfGrpItem,false);
			
			//(3) Get doubly-nested object array...
			//re-shuffle to get one-dim'l array of nested double arrays...
			//then, assign to objDataArray after casting. 
			object[] rawdataArray=new object[cArray.Length];
			for(int i=0;i<cArray.Length;i++)
				rawdataArray[i]=NumData(cArray[i]);
			// Each column is split into one array per group, and the columns stay in the outer
			// order. With 2 columns and 3 groups the result has 6 arrays: c0g0, c0g1, c0g2, c1g0,
			// and so on.
			objDataArray=SplitByGroups(rawdataArray,rowsOfGrpItem);

			//(3.5) Same as above, but only do this if doDetects is true
			object[] detArray;
			if(doDetects)
			{
				// dArray must be the same length as cArray and in the same order, because the
				// names come from cArray alone.
				detArray=new object[dArray.Length];
				for(int i=0;i<dArray.Length;i++)
					detArray[i]=DetData(dArray[i]);
				objDetectArray=SplitByGroups(detArray,rowsOfGrpItem);
			}


			//(4) Get mainVar and subVar names
			//double loop to get cross product...
			int index=0;
			mainVarNameArray=new string[cArray.Length * rowsOfGrpItem.Length];
			subVarNameArray=new string[mainVarNameArray.Length];
			// The outer and inner loop order must match SplitByGroups, with columns outer and groups
			// inner, so that name i describes data array i.
			for(int middleLoop=0; middleLoop<cArray.Length;middleLoop++)
			{
				for(int innerLoop=0; innerLoop<rowsOfGrpItem.Length;innerLoop++)
				{
					int colIndex=cArray[middleLoop];
					mainVarNameArray[index]=CName(colIndex);				
					subVarNameArray[index]=grpItmArray[innerLoop];
					index++;
						
				}
			}
		}
		
		//Gets arrays of data and detect data for a particula column, using grpCol as a filter, plus col headers, with the following restrictions:
		//(1) The column provided must not be one of the detect columns. That is, be sure col!=detCol
		//(2) If there is no detect column associated with the col, then just provide detCol=-1.
		public void GetData(int col,int detCol,int grpCol,string itemName1,string itemName2,out string colName,out double[] dataArray1,out double[] detectArray1,out double[] dataArray2,out double[] detectArray2,bool doRefresh)
		{
			if(doRefresh)
				Refresh();
			
			string[] grpItmArray=null;
			int[][] rowsOfGrpItem=null;
			grpItmArray=GrpItms(grpCol,out rowsOfGrpItem,false);
			
			double[] rawData=NumData(col);
			double[] detectData=null;
			if(detCol!=-1)
				detectData=DetData(detCol);
				
			int index1=-1;
			int index2=-1;
			
			colName=CName(col);
			
			//Search thorugh grpItmArray for a match
			for(int i=0;i<grpItmArray.Length;i++)
			{
				string item=grpItmArray[i].Trim().ToLower();
				if(item.Equals(itemName1))
					index1=i;
				if(item.Equals(itemName2))
					index2=i;
			}
			
			// If either item name is not found, its index stays -1 and this line throws.
			dataArray1=new double[rowsOfGrpItem[index1].Length];
			dataArray2=new double[rowsOfGrpItem[index2].Length];
			
			for(int i=0;i<dataArray1.Length;i++)
			{
				int dataIndex=rowsOfGrpItem[index1][i];
				// This assumes the data column has at least as many rows as the grouping column.
				// Otherwise it throws.
				dataArray1[i]=rawData[dataIndex];
			}
			
			for(int i=0;i<dataArray2.Length;i++)
			{
				int dataIndex=rowsOfGrpItem[index2][i];
				dataArray2[i]=rawData[dataIndex];
			}
			
			detectArray1=null;
			detectArray2=null;
			if(detCol!=-1)
			{
				detectArray1=new double[rowsOfGrpItem[index1].Length];
				detectArray2=new double[rowsOfGrpItem[index2].Length];
				
				for(int i=0;i<rowsOfGrpItem[index1].Length;i++)
				{
					int detIndex=rowsOfGrpItem[index1][i];
					detectArray1[i]=detectData[detIndex];
				}

				for(int i=0;i<rowsOfGrpItem[index2].Length;i++)
				{
					int detIndex=rowsOfGrpItem[index2][i];
					detectArray2[i]=detectData[detIndex];
				}

			}		
		}
		
		//Gets arrays of data for a particula column, using grpCol as a filter, plus col headers
		public void GetData(int col,int grpCol,string itemName1,string itemName2,out double[] dataArray1,out string dataName1,out double[] dataArray2,out string dataName2,bool doRefresh)
		{	
			if(doRefresh)
				Refresh();

			string[] grpItmArray=null;
			int[][] rowsOfGrpItem=null;
			
			string mainVarName=CName(col);
			// The display names keep the caller's casing and are only trimmed.
			dataName1=mainVarName+"("+itemName1.Trim()+")";
			dataName2=mainVarName+"("+itemName2.Trim()+")";
			
			grpItmArray=GrpItms(grpCol,out rowsOfGrpItem,false);
			double[] rawData=NumData(col);
			
			int grpItmArrayIndex1=-1;
			int grpItmArrayIndex2=-1;
			for(int i=0;i<grpItmArray.Length;i++)
			{
				string item=grpItmArray[i].Trim().ToLower();
				if(item.Equals(itemName1))
					grpItmArrayIndex1=i;
				if(item.Equals(itemName2))
					grpItmArrayIndex2=i;
			}
			
			// An item name with no matching group leaves its index at -1 and this throws. Names
			// are compared trimmed and lowercased on the group side only.
			dataArray1=new double[rowsOfGrpItem[grpItmArrayIndex1].Length];
			dataArray2=new double[rowsOfGrpItem[grpItmArrayIndex2].Length];
			
			for(int i=0;i<dataArray1.Length;i++)
			{
				int dataIndex=rowsOfGrpItem[grpItmArrayIndex1][i];
				dataArray1[i]=rawData[dataIndex];
			}
			
			for(int i=0;i<dataArray2.Length;i++)
			{
				int dataIndex=rowsOfGrpItem[grpItmArrayIndex2][i];
				dataArray2[i]=rawData[dataIndex];
			}
		}
		
		//Checked for empty worksheet
		public bool isWorksheetEmpty(bool doRefresh)
		{
			if(doRefresh)
				Refresh();

			//If worksheet is empty from spread control, then we can return true
			bool empty=sheetView.Models.Data.IsEmpty();
			if(empty)
				return true;

			//Otherewise, we should run through data cells to determine if at 
			//least one of the columns is non-empty.
			for(int i=0;i<=lastNonEmptyColIndex;i++)
			{
				if(!isColumnEmpty(i))
					return false;
			}

			//If we are here, then that means the columns were all empty.
			return true;
		}

		//Checks for existence of detect data
		public bool hasDetData(bool doRefresh)
		{
			if(doRefresh)
				Refresh();

			int[] colIndicesArray=NEColIndices(false);
			string[] nameArray=CNames(colIndicesArray,false);
			foreach(string name in nameArray)
			{
				if(name.Trim().ToLower().StartsWith(DETECT_IDENTIFIER))
					return true;
			}

			return false;
		}

		//Checks that no existing column already has the given name
		public bool isValidColumnName(string columnName)
		{
			Refresh();
			int[] colIndicesArray=NEColIndices(false);
			string[] nameArray=CNames(colIndicesArray,false);
			foreach(string name in nameArray)
			{
				if(name.Trim().ToLower()==columnName.Trim().ToLower())
					return false;
			}
			return true;			
			
		}
		
		
		/**************** PRIVATE METHODS ************************/
		private bool isColumnEmpty(int col)
		{
			// The scan is bounded by the cached last row, so Refresh must have run after any edit.
			for(int row=0;row<=lastNonEmptyRowIndex;row++)
			{
				object obj=sheetView.Models.Data.GetValue(row,col);
				if(isObjectADataValue(obj))
					return false;
			}				
			return true;
		}

		private bool isObjectADataValue(object obj)
		{
			//Object is not a data value if it is null
			if(obj==null)
				return false;
			
			//Obect is not a data value if it is string and contains just whitespace
			if(obj is string)
			{
				string str=(string)obj;
				if(str.Trim()=="")
					return false;
			}

			//If we are here, then empty objects have been ruled out.
			return true;
		}
		
		//A procedural helper function
		//get column name based on column header
		private string CName(int col)
		{
			// Names come from the bottom header row when there are several header rows.
			int lastNonEmptyColHeaderIndex=sheetView.ColumnHeaderRowCount-1;
			
			if(lastNonEmptyColHeaderIndex<0)
				return "Error #2001";
			
			string colName=sheetView.GetColumnLabel(lastNonEmptyColHeaderIndex,col);
			//if no col header entry, then sub with variable name
			if(colName==null || colName.Trim()=="")
				return "C" + col;			
			
			return colName.Trim();//ret real col name
		}
		
		//To find size of each column
		private int CSize(int col)
		{
			// A column index outside 0..lastNonEmptyColIndex returns a size of 0, so the callers
			// get empty arrays instead of an exception.
			if(col<0 || col>lastNonEmptyColIndex)
				return 0;//error

			int count=0;
			int c2=0;//from last valid col
			// The count only advances c2 on a real value, so trailing blanks are dropped while
			// interior blanks still count. For example, values in rows 0 and 2 with row 1 blank
			// and rows 3-5 blank give 3.
			for(int row=0;row<=lastNonEmptyRowIndex;row++)
			{
				object obj=sheetView.Models.Data.GetValue(row,col);
				
				//Object could be null, or empty whitespace string depending 
				//on file type that was loaded into the spreadsheet.
				if(!isObjectADataValue(obj))
				{
					count++;
					continue;
				}

				if(obj is string)
				{
					string str=(string)obj;
					if(str.Trim()!="")
					{
						count++;
						c2=count;
						continue;
					}
				}

				//we assume that either string or double...
				if(obj is int || obj is double)
				{ 
					count++;
					c2=count;
				}
			}//for row
			return c2;
		}
		
		//get data...
		private double[] NumData(int col)
		{
			
			int size=CSize(col);
			double[] dataArray=new double[size];
			
			for(int i=0;i<size;i++)
			{
				double numData=MISSING_DATA_VALUE;
				object obj=sheetView.Models.Data.GetValue(i,col);

				//Whether column for variable or detect column, double 
				//checking precautions are probably unnecessary here, since
				//these numerical columns ought to have already gone through 
				//a detection process when that column was parsed from file 
				//(or at least if the data came from DBwizard).
				if(isObjectADataValue(obj))
				{
					if(obj is int)
					{
						int intVal=(int)obj;
						numData=(double)intVal;
					}
		
					if(obj is double)
						numData=(double)obj;
					
					// Text cells become the missing-data sentinel and are not parsed. Other
					// non-numeric types also stay as the sentinel.
					if(obj is string)
						numData=MISSING_DATA_VALUE;
				}
				dataArray[i]=numData;
			}

			return dataArray;
		}		

		private double[] DetData(int col)
		{
			int size=CSize(col);
			double[] dataArray=new double[size];
			
			for(int i=0;i<size;i++)
			{
				double detData=MISSING_DETECT_VALUE;
				object obj=sheetView.Models.Data.GetValue(i,col);

				//Whether column for variable or detect column, double 
				//checking precautions are probably unnecessary here, since
				//detect columns would already gone through a detection process 
				//when the column was parsed from file (or at least if the data 
				//came from DBwizard).
				if(isObjectADataValue(obj))
				{
					if(obj is int)
					{
						int intVal=(int)obj;
						detData=(double)intVal;
					}
		
					if(obj is double)
						detData=(double)obj;
					
					if(obj is string)
						detData=MISSING_DETECT_VALUE;
				}
				
				// Anything other than exactly 0 or 1 is treated as non-detect (0), including
				// values such as 2 or 0.5.
				if(detData!=1 && detData!=0)
					detData=MISSING_DETECT_VALUE;
				
				dataArray[i]=detData;
			}
			
			return dataArray;
		}
		
		//(1) obj must be an array of object --> double[], where each double[] 
		//    already represents the qult of a column selection from a dataset.
		//
		//(2) rArray is an array of int[] --> the inner int[] is an array of rows, 
		//    which have been grouped into a common value. Note that the true row 
		//    ordering in the dataset is needed in the correctly ordered return
		//    value.
		public object[] SplitByGroups(object[] unsplitDataArray,int[][] rArray)
		{
			int newArraySize=unsplitDataArray.Length * rArray.Length;
			object[] temp=new object[newArraySize];
			int count=0;
			for(int outerArrayIndex=0;outerArrayIndex<unsplitDataArray.Length;outerArrayIndex++)
			{
				double[] uData=(double[])unsplitDataArray[outerArrayIndex];
				for(int innerArrayIndex=0;innerArrayIndex<rArray.Length;innerArrayIndex++)
				{
					double[] array=new double[rArray[innerArrayIndex].Length];
					for(int i=0;i<rArray[innerArrayIndex].Length;i++)
						array[i]=uData[rArray[innerArrayIndex][i]];
					temp[count++]=array;
				}
			}
			return temp;
		}
		
		//A procedural helper function
		//adding a column to excel-like speadsheet
		public void AddColumn(string columnName,double[] columnData)
		{
			int colCount=columnData.Length;
		    int aColHeader=sheetView.ColumnHeaderRowCount-1;
		    int rc=-1;

			Refresh();

			//check for empty columns
			for(int i=0;i<=lastNonEmptyColIndex;i++)
				if(isColumnEmpty(i))
				{
					rc=i;
					break;
				}

			if(rc<0)
				rc=lastNonEmptyColIndex+1;

		    //setting col header with col name
		    sheetView.SetColumnLabel(aColHeader,rc,columnName);
		  
		    //fillling up empty col
		    for(int i=0;i<colCount;i++) 
				sheetView.SetValue(i,rc,columnData[i]);
			
			// The cached bounds are recomputed so the new column is visible to later calls that
			// pass doRefresh=false.
			Refresh();//refreash data 
		}
		
		//Get a data column by index
		public void GetDataColumn(int column,out double[] dataArray,out string columnName)
		{
			Refresh();
			dataArray=NumData(column);

			columnName=CName(column);
		}
		
		//Get a detect column by index
		public void GetDetectColumn(int column,out double[] detectArray)
		{
			Refresh();
			// DetData is used here, so values are clamped to 0 or 1 and blanks become 0.
			detectArray=DetData(column);
		}
	
		//Get a group column by index
		public void GetGroupColumn(int column,out string[] groupArray,out string columnName)
		{
			Refresh();
			
			int size=CSize(column);
			groupArray=new string[size];

			for(int i=0;i<size;i++)
			{
				object obj=sheetView.Models.Data.GetValue(i,column);
				//Object could be null, or it could be whitespace string. 
				//Some other possibilities might be checked, to keep our
				//program from choking in the case where the user has 
				//forced the group to actually select a detect column.
				//However, we keep it safe and just hard-wire this case to an
				//"unknown" entry.
				string str=EMPTY_STRING_VALUE;
				if(isObjectADataValue(obj))
					str=obj.ToString().Trim().ToLower();
				groupArray[i]=str;
			}
				
			columnName=CName(column);
		}
	}
}
