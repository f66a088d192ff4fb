/*
 * Returns the DataRowView behind a grid row. It returns null for a null row, a non-data row, a row
 * with no list object, or a row bound to some other object type.
 */
using System.Data;
using Infragistics.Win.UltraWinGrid;

namespace Galdalin.TrialBalance.Import
{
    public static class UltraGridRowExtensions
    {
        public static DataRowView AsDataRowView(this UltraGridRow row)
        {
            return row != null && row.IsDataRow && row.ListObject != null ? row.ListObject as DataRowView : null;
        }
    }
}
