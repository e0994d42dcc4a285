/*
 * Builds an ordered list of report entries, each an ITEMS value tagged with its Type. Titles and
 * messages carry only text, name-value entries add a double and name-integer entries add an int,
 * while the other fields keep their defaults.
 */
using System;
using System.Data.OleDb;

using System.Collections;
using System.Windows.Forms;

namespace BlockC
{
	public class AnalysisStudy
	{
		public struct ITEMS
		{
			public string text;
			public int intValue;

			public double dataValue;
			public Type type;
		}

		// NAME (CQQ, CTimeSeries) and HEADING (CTrendPlot) are the names the chart classes read a TITLE entry by.
		public enum Type { TITLE, NAME_VALUE, NAME_INT, MESSAGE, NAME = TITLE, HEADING = TITLE };

		/// <summary>
		/// ArrayList boxes each ITEMS, so readers must cast entries back, and changing a cast copy
		/// leaves the stored entry unchanged.
		/// </summary>
		public ArrayList list = new ArrayList();

		public AnalysisStudy()
		{

		}


		public void AddTitle(string title)
		{
			ITEMS item = new ITEMS();
			item.text = title;
			item.type = Type.TITLE;
			list.Add(item);
		}

		public void AddMessage(string message)
		{
			ITEMS item = new ITEMS();
			item.text = message;
			item.type = Type.MESSAGE;
			list.Add(item);
		}


		public void AddNameValue(string name, double val)
		{
			ITEMS item = new ITEMS();
			item.text = name;
			item.dataValue = val;
			item.type = Type.NAME_VALUE;
			list.Add(item);
		}

		public void AddNameInteger(string name, int ival)
		{
			ITEMS item = new ITEMS();
			item.text = name;
			item.intValue = ival;
			item.type = Type.NAME_INT;
			list.Add(item);
		}


		/// <summary>
		/// At exactly 10 entries this removes the one at index 8, which leaves 9 and keeps the last
		/// entry; any other count is left alone.
		/// </summary>
		private void checkLimit()
		{
			if (list.Count == 10)
			{
				list.RemoveAt(8);
			}
		}


	}
}
