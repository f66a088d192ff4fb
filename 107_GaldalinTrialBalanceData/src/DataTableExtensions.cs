/*
 * Copies a DataTable's schema with Clone and then its data with ImportRow for each row, which
 * keeps each row's values and row state in an independent table. A null table throws
 * ArgumentNullException.
 */
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data
{
    public static class DataTableExtensions
    {
        public static System.Data.DataTable DeepClone(this System.Data.DataTable table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            System.Data.DataTable clonedTable = table.Clone();

            foreach (System.Data.DataRow row in table.Rows)
            {
                clonedTable.ImportRow(row);
            }

            return clonedTable;
        }
    }
}
