/*
 * Turns a DataTable into a list of dynamic rows and splits lists into fixed-size chunks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;

namespace LaserTool
{
	//The part of Excel-Barcode integration.
	public static class DataTableExtensions
	{
		//Parses the excel file data into C# dynamic list.
		public static List<dynamic> ToDynamic(this DataTable dt)
		{
			var dynamicDt = new List<dynamic>();
			foreach (DataRow row in dt.Rows)
			{
				// Each row becomes an ExpandoObject keyed by column name. Null cells keep the
				// DBNull value, and an empty table gives an empty list.
				dynamic dyn = new ExpandoObject();
				dynamicDt.Add(dyn);
				foreach (DataColumn column in dt.Columns)
				{
					IDictionary<string, object> dic = (IDictionary<string, object>)dyn;
					dic[column.ColumnName] = row[column];
				}
			}

			return dynamicDt;
		}

		public static IEnumerable<List<T>> SplitList<T>(this List<T> locations, int chunkSize = 4)
		{
			// Lazy chunks, each a copy of its range. Ten items with chunkSize 4 give chunks of 4,
			// 4 and 2.
			for (int i = 0; i < locations.Count; i += chunkSize)
			{
				yield return locations.GetRange(i, Math.Min(chunkSize, locations.Count - i));
			}
		}

	}
}
