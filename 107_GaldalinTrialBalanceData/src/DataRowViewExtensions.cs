/*
 * Forwards each DataRowView call to the DataRowExtensions helper on the underlying Row, after a
 * null check on the view. A null view therefore returns the same empty list, null row or
 * default(T) that a null row would.
 */
using System.Collections.Generic;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data
{
    public static class DataRowViewExtensions
    {
        public static List<T> CellsAs<T>(this System.Data.DataRowView rowView)
        {
            if (rowView == null)
            {
                return new List<T>();
            }

            return rowView.Row.CellsAs<T>();
        }

        /// <summary>
        /// A null view returns null here instead of throwing, as reading .Row on it directly would.
        /// </summary>
        public static System.Data.DataRow DataRow(this System.Data.DataRowView rowView)
        {
            if (rowView == null)
            {
                return null;
            }

            return rowView.Row;
        }

        public static T CellAs<T>(this System.Data.DataRowView rowView, string cellKey)
        {
            if (rowView == null)
            {
                return default(T);
            }

            return rowView.Row.CellAs<T>(cellKey);
        }

        public static T CellAs<T>(this System.Data.DataRowView rowView, int cellIndex)
        {
            if (rowView == null)
            {
                return default(T);
            }

            return rowView.Row.CellAs<T>(cellIndex);
        }
    }
}
