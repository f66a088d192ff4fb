/*
 * Supplies a custom row filter for DevExpress grid views that tests each column's auto-filter
 * against a row, with wildcard matching of displayed text as a fallback. For the column being
 * edited in the filter row, the live editor value is used and turned into criteria by
 * GetCriteriaOperator, while other columns use their stored filter info. A row passes only if
 * every column passes, and any exception counts as a failed row. GetActiveRowHandle maps the
 * focused data-source row back to a row handle.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Galdalin.Engagement.UI.ExtensionMethods
{
   public static class DevExpressGridViewExtensionMethods
   {
      public static bool RegExFilter(this GridView view, int rowHandle)
      {
         try
         {
            var row = view.GetRow(rowHandle);
            var props = TypeDescriptor.GetProperties(row);
            // filterColumn is set only while an editor is open on the focused filter row, so text
            // that is typed but not yet applied still filters.
            var filterColumn = view.ActiveEditor != null && view.IsFilterRow(view.FocusedRowHandle) ? view.FocusedColumn : null;

            foreach (GridColumn c in view.Columns)
            {
               var filter = filterColumn == c
                               ? view.ActiveEditor == null || view.ActiveEditor.EditValue == null ? string.Empty : view.ActiveEditor.EditValue.ToString()
                               : c.FilterInfo == null || c.FilterInfo.Value == null ? string.Empty : c.FilterInfo.Value.ToString();

               // Text containing * or ? skips criteria evaluation and must match as a wildcard
               // pattern.
               if (filter.Contains("*") || filter.Contains("?"))
               {
                  if (!RegExFilter(view, rowHandle, c, filter)) return false;

               }
               else
               {
                  var fits = new ExpressionEvaluator(props, filterColumn == c
                                                               ? GetCriteriaOperator(c, view.ActiveEditor)
                                                               : c.FilterInfo != null ? c.FilterInfo.FilterCriteria : null).Fit(row);

                  // A row that fails the criteria can still pass this column if its display text
                  // matches the filter as a prefix pattern.
                  if (!fits && !RegExFilter(view, rowHandle, c, filter)) return false;

               }
            }

            return true;
         }
         catch (Exception)
         {
            return false;
         }
      }
      
      #region RegEx methods

      private static bool RegExFilter(GridView view, int rowHandle, GridColumn column, string columnFilter)
      {
         // Empty filter text never matches, so a column whose criteria failed and that has no text
         // rejects the row.
         if (string.IsNullOrEmpty(columnFilter)) return false;

         // A trailing * is added so plain text acts as a case-insensitive prefix; for example
         // "ab?" becomes ^ab..*$, which matches "abc" and "abcd" but not "ab".
         columnFilter = columnFilter.EndsWith("*") ? columnFilter : columnFilter + "*";
         var pattern = "^" + Regex.Escape(columnFilter).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";

         return Regex.IsMatch(view.GetRowCellDisplayText(rowHandle, column), pattern, RegexOptions.IgnoreCase);
      }
      
      private static CriteriaOperator GetCriteriaOperator(GridColumn column, BaseEdit filterEditor)
      {
         var value = filterEditor.EditValue;
         // An empty editor value yields null criteria.
         if (value == null || string.IsNullOrEmpty(value.ToString())) return null;

         switch (column.OptionsFilter.AutoFilterCondition)
         {
            case AutoFilterCondition.Default:
               {
                  // Check, lookup and image-combo editors hold exact values, so they compare for
                  // equality, while other editors match by prefix.
                  if (filterEditor is CheckEdit || filterEditor is LookUpEditBase || filterEditor is ImageComboBoxEdit)
                     return new BinaryOperator(column.FieldName, value, BinaryOperatorType.Equal);
                  return new FunctionOperator(FunctionOperatorType.StartsWith, new OperandProperty(column.FieldName), value.ToString());
               }
            case AutoFilterCondition.Like:
               {
                  if (column.FilterMode != ColumnFilterMode.DisplayText && (filterEditor is CheckEdit || filterEditor is LookUpEditBase || filterEditor is ImageComboBoxEdit))
                     return new BinaryOperator(column.FieldName, value, BinaryOperatorType.Equal);
                  return new BinaryOperator(column.FieldName, value, BinaryOperatorType.Like);
               }
            case AutoFilterCondition.Equals:
               return new BinaryOperator(column.FieldName, value, BinaryOperatorType.Equal);
            case AutoFilterCondition.Contains:
               return new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty(column.FieldName), value.ToString());
            // Any other auto-filter condition yields null criteria.
            default:
               return null;
         }
      }
      #endregion

      public static int GetActiveRowHandle(this GridView view)
      {
         return view.GetRowHandle(view.GetFocusedDataSourceRowIndex());
      }
   }
}
