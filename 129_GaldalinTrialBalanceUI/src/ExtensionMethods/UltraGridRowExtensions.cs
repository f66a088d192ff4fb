/*
 * Gets the DataRowView behind an Infragistics grid row. It returns null for a null row, a row that
 * is not a data row, a missing list object, or a row bound to any other object type.
 */
using System.Data;
using Infragistics.Win.UltraWinGrid;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.UI.ExtensionMethods
{
    [ExceptionHandler]
    public static class UltraGridRowExtensions
    {
        public static DataRowView AsDataRowView(this UltraGridRow row)
        {
            if (row == null)
                return null;

            if (!row.IsDataRow)
                return null;

            object o = row.ListObject;
            if (o == null)
                return null;

            var view = o as DataRowView;
            if (view == null)
                return null;

            return view;
        }
    }
}
