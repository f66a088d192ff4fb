/*
 * Helpers for DevExpress grid views that find the first visible column, map the focused
 * data-source row to a row handle, and decide whether a row passes every column filter. The public
 * RegExFilter walks all columns and requires each one to accept the row. It takes a column's
 * filter text from the open filter-row editor when that column is being edited, and otherwise from
 * its applied FilterInfo. Text containing * or ? goes to the wildcard matcher. Other text is first
 * evaluated as a criteria expression, with the wildcard matcher as a fallback.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.UI.ExtensionMethods
{
    [ExceptionHandler]
    public static class DevExpressGridViewExtensionMethods
    {
        /// <summary>
        /// Returns the first column in collection order whose Visible flag is set, or null when no
        /// column is visible.
        /// </summary>
        public static GridColumn FirstVisibleColumn(this GridView view)
        {
            foreach (GridColumn column in view.Columns)
            {
                if (column.Visible)
                {
                    return column;
                }
            }

            return null;
        }

        public static bool RegExFilter(this GridView view, int rowHandle)
        {
            try
            {
                var row = view.GetRow(rowHandle);
                var desc = TypeDescriptor.GetProperties(row);
                // This is non-null only while an editor is open in the auto-filter row, so that
                // column is judged by the text being typed rather than by the committed filter.
                var focusedColumn = view.ActiveEditor != null && view.IsFilterRow(view.FocusedRowHandle) ? view.FocusedColumn : null;
                foreach (GridColumn column in view.Columns)
                {
                    var columnFilter = column == focusedColumn
                        ? view.ActiveEditor == null || view.ActiveEditor.EditValue == null ? string.Empty : view.ActiveEditor.EditValue.ToString()
                        : column.FilterInfo == null || column.FilterInfo.Value == null ? string.Empty : column.FilterInfo.Value.ToString();

                    // Wildcard text skips criteria evaluation and goes straight to the pattern
                    // match, and a column that fails rejects the row.
                    if (columnFilter.Contains("*") || columnFilter.Contains("?"))
                    {
                        if (!RegExFilter(view, rowHandle, column, columnFilter))
                            return false;
                    }
                    else
                    {
                        var criteriaOperator = column == focusedColumn ? GetCriteriaOperator(column, view.ActiveEditor)
                            : column.FilterInfo != null ? column.FilterInfo.FilterCriteria : null;
                        ExpressionEvaluator evaluator = new ExpressionEvaluator(desc, criteriaOperator);
                        // A row rejected by the criteria still passes if its display text matches
                        // the filter as a prefix pattern; with empty filter text this fallback
                        // always fails.
                        if (!evaluator.Fit(row) && !RegExFilter(view, rowHandle, column, columnFilter))
                            return false;
                    }
                }

                return true;
            }
            catch
            {
                // Any exception while reading the row or evaluating a filter hides the row instead
                // of propagating.
                return false;
            }
        }

        /// <summary>
        /// Matches the cell's display text, ignoring case, against the filter read as a wildcard
        /// pattern anchored at both ends. A trailing * is added if missing, so every filter is a
        /// prefix match. After escaping, * becomes .* and ? becomes any one character. For example,
        /// "ab?d" becomes ^ab.d.*$, which matches "ABCDE" but not "xabcd".
        /// </summary>
        private static bool RegExFilter(GridView view, int rowHandle, GridColumn column, string columnFilter)
        {
            // Empty filter text counts as no match, not as match-all.
            if (string.IsNullOrEmpty(columnFilter)) return false;
            columnFilter = columnFilter.EndsWith("*") ? columnFilter : columnFilter + "*";
            var ok = "^" + Regex.Escape(columnFilter).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return Regex.IsMatch(view.GetRowCellDisplayText(rowHandle, column), ok, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Rebuilds the criteria the grid would apply to the filter-row editor's value, based on
        /// the column's AutoFilterCondition. It returns null for an empty value or an unhandled
        /// condition.
        /// </summary>
        private static CriteriaOperator GetCriteriaOperator(GridColumn column, BaseEdit filterEditor)
        {
            var val = filterEditor.EditValue;
            if (val == null || string.IsNullOrEmpty(val.ToString()))
                return null;

            switch (column.OptionsFilter.AutoFilterCondition)
            {
                case AutoFilterCondition.Default:
                    // Check, lookup and image-combo editors hold discrete values, so they compare
                    // by equality; other editors use a starts-with test on the text.
                    if (filterEditor is CheckEdit || filterEditor is LookUpEditBase || filterEditor is ImageComboBoxEdit)
                        return new BinaryOperator(column.FieldName, val, BinaryOperatorType.Equal);
                    else
                        return new FunctionOperator(FunctionOperatorType.StartsWith, new OperandProperty(column.FieldName), val.ToString());
                case AutoFilterCondition.Like:
                    // Equality is used for those editors only when the column does not filter by
                    // display text; in every other case a Like comparison is built.
                    if (column.FilterMode != ColumnFilterMode.DisplayText && (filterEditor is CheckEdit || filterEditor is LookUpEditBase || filterEditor is ImageComboBoxEdit))
                        return new BinaryOperator(column.FieldName, val, BinaryOperatorType.Equal);
                    else
                        return new BinaryOperator(column.FieldName, val, BinaryOperatorType.Like);
                case AutoFilterCondition.Equals:
                    return new BinaryOperator(column.FieldName, val, BinaryOperatorType.Equal);
                case AutoFilterCondition.Contains:
                    return new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty(column.FieldName), val.ToString());
                default:
                    return null;
            }
        }

        public static object GetActiveRow(this GridView view)
        {
            return view.GetRow(view.GetActiveRowHandle());
        }

        /// <summary>
        /// Converts the focused data-source row index back into a row handle, which GetActiveRow
        /// uses to fetch the row object.
        /// </summary>
        public static int GetActiveRowHandle(this GridView view)
        {
            return view.GetRowHandle(view.GetFocusedDataSourceRowIndex());
        }
    }
}
