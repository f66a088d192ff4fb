/*
 * Flattens tabular data into a string[rows, columns] array, one overload each for a DataTable, a
 * DataView and a list of string arrays, keeping source row order and column position.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Galdalin.TrialBalance.Infrastructure
{
    public class TwoDimensionalArrayConverter
	{
		public static string[,] ConvertTo2DArray(DataTable table)
		{
			int lngCols = table.Columns.Count;
			string[,] values = new string[table.Rows.Count, table.Columns.Count];
			int rowIndex = 0;
			foreach (DataRow row in table.Rows)
			{
				for (int colIndex = 0; colIndex < lngCols; colIndex++)
				{
					// DBNull values become empty strings through ToString.
					values[rowIndex, colIndex] = row[colIndex].ToString();
				}

				rowIndex++;
			}

			return values;
		}

		public static string[,] ConvertTo2DArray(DataView view)
		{
			int lngCols = view.Table.Columns.Count;
			// Sized by view.Count, so only the rows the view exposes, in its sort order, are
			// copied.
			string[,] values = new string[view.Count, lngCols];
			int rowIndex = 0;
			foreach (DataRowView row in view)
			{
				for (int colIndex = 0; colIndex < lngCols; colIndex++)
				{
					values[rowIndex, colIndex] = row[colIndex].ToString();
				}

				rowIndex++;
			}

			return values;
		}

		public static string[,] ConvertTo2DArray(List<string[]> items, int columnCount)
		{
			string[,] values = new string[items.Count, columnCount];
			int rowIndex = 0;
			foreach (var item in items)
			{
				for (int colIndex = 0; colIndex < columnCount; colIndex++)
				{
					// Each item needs at least columnCount entries or indexing throws; extra
					// entries are ignored and null entries stay null.
					values[rowIndex, colIndex] = item[colIndex];
				}

				rowIndex++;
			}

			return values;
		}
	}
}
