/*
 * Takes a snapshot of the spreadsheet through the data access layer: the indices, names and row
 * counts of the non-empty columns. It then pairs each variable column with the detect column named
 * "d_" plus that variable's name. Refresh runs in the constructor and rebuilds every cached array.
 * The query methods only read those arrays, so they show the sheet as it was at the last Refresh.
 * Variable bundles a name, column index and count for display in a list.
 */
using System;
using System.Collections;

namespace CyriRel
{
	/// <summary>
	/// Summary description for DataCache.
	/// </summary>
	public class DataCache : IDataCache
	{
		private string detectIdentifier="d_";
		/// <summary>
		/// nArray, cArray and ctArray are parallel: entry i of each describes the same column.
		/// </summary>
		private string[] nArray=null;
		private int[] cArray=null;
		private int[] ctArray=null;
		/// <summary>
		/// matchingVarColIndicesArray and matchingDetectColIndicesArray are parallel too: entry j
		/// pairs a variable column with its detect column.
		/// </summary>
		private int[] matchingVarColIndicesArray=null;
		private int[] matchingDetectColIndicesArray=null;
		private BlockA.IDataAccessLayer spreadDAL=null;
		public DataCache(BlockA.IDataAccessLayer spreadDAL)
		{
			this.spreadDAL=spreadDAL;
			Refresh();			
		}

		public void Refresh()
		{
			// Only this call refreshes the data access layer. The next two pass false so they use
			// the same last-row and last-column bounds.
			cArray=spreadDAL.NEColIndices(true);
			nArray=spreadDAL.CNames(cArray,false);
			ctArray=spreadDAL.CArray(cArray,false);
			
			Hashtable varDetColMap=GetVarDetColumnMap(nArray,cArray);
			// Both arrays enumerate the keys of the same unchanged Hashtable, which keeps the
			// pairs aligned by position; that order is not sorted.
			matchingVarColIndicesArray=GetVariableIndicesArrayFromVarDetMap(varDetColMap);
			matchingDetectColIndicesArray=GetDetectIndicesArrayFromVarDetMap(varDetColMap);
		}
		
		public string[] GetGroupVariableItemsFromAColumn(int col)
		{
			int[][] rArray=null;
			// The row lists in rArray are thrown away; only the sorted, trimmed, lower-cased group
			// items are returned.
			string[] aString=spreadDAL.GrpItms(col,out rArray,true);
			return aString;
		}
		
		//Returns the same array that was returned when the app was first run
		public string[] GetFullNameArray()
		{
			// Returns the cached array itself, not a copy, so a caller that writes to it changes
			// the cache.
			return nArray;
		}
		
		public int[] GetFullColIndicesArray()
		{
			return cArray;
		}
		
		public int[] GetMatchingDetectColumnIndices(int[] variableColIndices)
		{
			//Abort immediately if any 1 of the given variableColIndices were not 
			//shorlisted as variables with matching detect columns.
			if(!isXVariablesFromMatchingColIndicesArray(variableColIndices))
				return null;

			// Element i is the detect column for variableColIndices[i]; for example, with pairs
			// {3→5}, input {3} gives {5}.
			int[] detectColIndices=new int[variableColIndices.Length];
			for(int i=0;i<variableColIndices.Length;i++)
			{
				for(int j=0;j<matchingVarColIndicesArray.Length;j++)
				{
					if(variableColIndices[i]==matchingVarColIndicesArray[j])
						detectColIndices[i]=matchingDetectColIndicesArray[j];
				}
			}
			return detectColIndices;
		}
		
		private bool isXVariablesFromMatchingColIndicesArray(int[] XSelectedColIndices)
		{
			foreach(int i in XSelectedColIndices)
			{
				bool present=false;
				for(int j=0;j<matchingVarColIndicesArray.Length;j++)
				{
					if(i==matchingVarColIndicesArray[j])
					{
						present=true;
						break;
					}
				}
				if(!present)
					return false;
			}
			return true;
		}
		
		public Variable[] GetVariableArrayForListView()
		{
			ArrayList varList=new ArrayList();
			for(int i=0;i<nArray.Length;i++)
			{
				string name=nArray[i];
				// Leaves out detect columns and columns whose counted size is zero.
				if(!isVariableND(name) && ctArray[i]!=0)
					varList.Add(new Variable(name,cArray[i],ctArray[i]));
			}
			
			return (Variable[])varList.ToArray(typeof(Variable));
		}
		
		public Variable[] GetVariablesWithMatchingDetects()
		{
			ArrayList varList=new ArrayList();
			for(int i=0;i<matchingVarColIndicesArray.Length;i++)
			{
				int index=matchingVarColIndicesArray[i];
				// A count of zero means the column has no data rows up to its last value, so it is
				// skipped.
				int count=GetTotalColumnCount(index);
				if(count!=0)
				{
					string name=GetCorrespondigVariableName(index);
					varList.Add(new Variable(name,index,count));
				}
			}
			
			return (Variable[])varList.ToArray(typeof(Variable));
		}
		
		public Variable[] GetPossibleGroupVariableArray()
		{
			ArrayList varList=new ArrayList();
			for(int i=0;i<nArray.Length;i++)
			{
				string name=nArray[i];
				int count=ctArray[i];
				if(!isVariableND(name) && count!=0)
					varList.Add(new Variable(name,cArray[i],count));
			}
			
			return (Variable[])varList.ToArray(typeof(Variable));
		}
		
		private bool isVariableND(string variableName)
		{
			if(variableName.Trim().ToLower().StartsWith(detectIdentifier))
				return true;
				
			return false;
		}
		
		private Hashtable GetVarDetColumnMap(string[] nameArray,int[] colIndicesArray)
		{
			Hashtable map=new Hashtable();
			for(int i=0;i<nameArray.Length;i++)
			{
				// The DAL returns trimmed names and this lower-cases them, so the prefix test and
				// the match are case-insensitive.
				string varName=nameArray[i].ToLower();
				if(varName.StartsWith(detectIdentifier))
				{
					// For example, "d_Lead" becomes "lead" and then matches a column named "Lead".
					varName=varName.Substring(2);//Strip off the "d_"
					
					for(int j=0;j<nameArray.Length;j++)
					{
						if(i==j)
							continue;
						
						string candidateVarName=nameArray[j].ToLower();
						// Name matching is case-insensitive. A second detect column for the same
						// variable is ignored; the first one found is kept.
						if(candidateVarName.Equals(varName) && !map.ContainsKey(colIndicesArray[j]))
							map.Add(colIndicesArray[j],colIndicesArray[i]);
					}
				}
			}
			return map;
		}
		
		private int[] GetDetectIndicesArrayFromVarDetMap(Hashtable map)
		{
			int[] indices=new int[map.Keys.Count];
			int count=0;
			foreach(int index in map.Keys)
				indices[count++]=(int)map[index];
				
			return indices;
		}
		
		private int[] GetVariableIndicesArrayFromVarDetMap(Hashtable map)
		{
			int[] indices=new int[map.Keys.Count];
			int count=0;
			foreach(int index in map.Keys)
				indices[count++]=(int)index;
			
			return indices;
		}
		
		private string GetCorrespondigVariableName(int col)
		{
			for(int i=0;i<cArray.Length;i++)
			{
				if(col==cArray[i])
					return nArray[i];
			}
			// Returns null when col is not one of the cached non-empty columns.
			return null;
		}
		
		private int GetTotalColumnCount(int col)
		{
			for(int i=0;i<cArray.Length;i++)
			{
				int index=cArray[i];
				if(col == index)
					return ctArray[i];
			}
			// Returns -1 when col is not among the cached columns.
			return -1;
		}
	}
	
	/// <summary>
	/// Variable can be used for the ListView.Items.
	/// </summary>
	public class Variable
	{
		public string variableName="";
		public int variableSize=-1;
		public int colIndex=-1;
		public Variable(string variableName,int colIndex, int variableSize)
		{
			this.variableName=variableName;
			this.variableSize=variableSize;
			this.colIndex=colIndex;
		}
		
		public override string ToString()
		{
			// Gives the list text, for example "Lead   ( Count = 12 )".
			return variableName+"   ( Count = "+variableSize+" )";
		}
	}
}
