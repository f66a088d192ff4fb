/*
 * Null-tolerant helpers that read DataRow values as typed results. A null row yields an empty list
 * or default(T), and null or DBNull cells become default(T). Other values go through
 * Convert.ChangeType. An ArgumentException from indexing or conversion is traced through
 * GaldalinTrace and replaced with the same empty or default result; other exceptions propagate to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;

using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data
{
    public static class DataRowExtensions
    {
        public static System.Data.DataRowView View(this System.Data.DataRow row)
        {
            if (row == null)
            {
                return null;
            }

            // Scans the table's DefaultView linearly and returns null when the row is filtered out
            // of that view.
            return row.Table.DefaultView.Cast<System.Data.DataRowView>().FirstOrDefault(rv => rv.Row == row);
        }

        public static List<T> CellsAs<T>(this System.Data.DataRow row)
        {
            if (row == null)
            {
                return new List<T>();
            }

            try
            {
                // Converts every cell to the same T in column order, so a row of mixed types works
                // only when all of its cells convert to T.
                return row.ItemArray
                    .Select(i => i == null || i == System.DBNull.Value ? default(T) : (T)Convert.ChangeType(i, typeof(T)))
                    .ToList();
            }
            catch (ArgumentException ex)
            {
                GaldalinTrace.WriteException(ex);
                return new List<T>();
            }
        }

        public static T CellAs<T>(this System.Data.DataRow row, string cellKey)
        {
            if (row == null)
            {
                return default(T);
            }

            try
            {
                var cellValue = row[cellKey];
                // For a Nullable T the conversion targets the underlying type. With T = int? and a
                // cell holding decimal 5, ChangeType produces int 5, which is then cast to int? 5;
                // a DBNull cell gives null.
                return cellValue == null || cellValue == System.DBNull.Value ? default(T) : (T)Convert.ChangeType(cellValue, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
            }
            catch (ArgumentException ex)
            {
                GaldalinTrace.WriteException(ex);
                return default(T);
            }
        }

        public static T CellAs<T>(this System.Data.DataRow row, int cellIndex)
        {
            if (row == null)
            {
                return default(T);
            }

            try
            {
                var cellValue = row[cellIndex];
                return cellValue == null || cellValue == System.DBNull.Value ? default(T) : (T)Convert.ChangeType(cellValue, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
            }
            catch (ArgumentException ex)
            {
                GaldalinTrace.WriteException(ex);
                return default(T);
            }
        }
    }
}
