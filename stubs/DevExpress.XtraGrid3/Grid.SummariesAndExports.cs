// Stand-in for the vendor's grid (DevExpress.XtraGrid): what the engagement UI's (070) grids use besides the other
// grid files: column appearances, sort and button modes and summaries, view options, the filter row handle, row
// lookups, editor show/post, layout restore, and exports that write the visible columns' display texts (CSV, HTML;
// xlsx and pdf as tab-separated text).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    /// <summary>A summary shown under a column: its kind, the field it sums and its display format.</summary>
    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat;
        }
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
    }

    public partial class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) : base(summaryType, fieldName, displayFormat) { }
    }

    public class GridColumnSummaryItemCollection : List<GridSummaryItem>
    {
        public void AddRange(GridSummaryItem[] items) { base.AddRange(items); }
    }

    public partial class GridControl
    {
        /// <summary>The row handle of the auto filter row.</summary>
        public const int AutoFilterRowHandle = -2147483646;
        public string DataMember { get; set; }
        /// <summary>No printing system is here.</summary>
        public bool IsPrintingAvailable { get { return false; } }
        /// <summary>
        /// Printing is never available here, so this always throws, unlike DevExpress, where
        /// ShowPrintPreview opens a preview when the printing library is present.
        /// </summary>
        public void ShowPrintPreview() { throw new NotSupportedException("Printing is not available."); }
    }

    public partial class ColumnFilterInfo
    {
        /// <summary>The filter as criteria: the filtered value compared for equality (none without a value).</summary>
        public CriteriaOperator FilterCriteria
        {
            get { return Value == null ? null : new BinaryOperator(FieldNameOf(FilterString), Value, BinaryOperatorType.Equal); }
        }

        private static string FieldNameOf(string filterString)
        {
            if (string.IsNullOrEmpty(filterString)) return string.Empty;
            int open = filterString.IndexOf('['), close = filterString.IndexOf(']');
            return open >= 0 && close > open ? filterString.Substring(open + 1, close - open - 1) : filterString;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        private readonly AppearanceObject m_AppearanceCell = new AppearanceObject();
        private readonly AppearanceObject m_AppearanceHeader = new AppearanceObject();
        private readonly GridColumnSummaryItemCollection m_Summary = new GridColumnSummaryItemCollection();
        public AppearanceObject AppearanceCell { get { return m_AppearanceCell; } }
        public AppearanceObject AppearanceHeader { get { return m_AppearanceHeader; } }
        public ColumnSortMode SortMode { get; set; }
        public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode { get; set; }
        public GridColumnSummaryItemCollection Summary { get { return m_Summary; } }
        public string ToolTip { get; set; }
        public ColumnFilterMode FilterMode { get; set; }
    }

    public partial class OptionsColumn
    {
        public bool TabStop { get; set; } = true;
    }

}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public abstract partial class BaseView
    {
        /// <summary>Sends the open editor's value to the focused cell.</summary>
        public virtual void PostEditor() { }
    }

    public abstract partial class ColumnView
    {
        /// <summary>The selected row handles (a grid view's selection; else the focused row).</summary>
        public int[] GetSelectedRows()
        {
            var grid = this as DevExpress.XtraGrid.Views.Grid.GridView;
            if (grid != null) return grid.GetSelectedRows();
            return FocusedRowHandle >= 0 && FocusedRowHandle < RowCount ? new[] { FocusedRowHandle } : new int[0];
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridEditingMode { Default, Inplace, EditForm, EditFormInplace, EditFormInplaceHideCurrentRow }
    public enum EditFormModifiedAction { Default, Save, Cancel, Nothing }
    public enum DetailExpandButtonMode { Default, AlwaysEnabled, CheckAllDetails, CheckDefaultDetail }

    public partial class GridOptionsBehavior
    {
        public DefaultBoolean AlignGroupSummaryInGroupRow { get; set; }
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public DefaultBoolean AllowFixedGroups { get; set; }
        public DefaultBoolean AllowGroupExpandAnimation { get; set; }
        public DefaultBoolean AllowPartialGroups { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool AutoUpdateTotalSummary { get; set; } = true;
        public CacheRowValuesMode CacheValuesOnRowUpdating { get; set; }
        public GridEditingMode EditingMode { get; set; }
        public bool FocusLeaveOnTab { get; set; }
        public bool ReadOnly { get; set; }
    }

    public partial class GridOptionsCustomization
    {
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowRowSizing { get; set; }
    }

    public partial class GridOptionsDetail
    {
        public bool ShowDetailTabs { get; set; } = true;
        public bool SmartDetailExpand { get; set; } = true;
        public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; }
    }

    public partial class GridOptionsNavigation
    {
        public bool AutoFocusNewRow { get; set; }
        public bool UseTabKey { get; set; } = true;
    }

    public partial class GridOptionsSelection
    {
        public DefaultBoolean ShowCheckBoxSelectorInColumnHeader { get; set; }
    }

    public partial class GridOptionsView
    {
        public bool AllowHtmlDrawHeaders { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode { get; set; }
        public DefaultBoolean ShowVerticalLines { get; set; }
        public bool ShowViewCaption { get; set; }
    }

    public partial class GridViewAppearances
    {
        private readonly AppearanceObject m_ViewCaption = new AppearanceObject();
        public AppearanceObject ViewCaption { get { return m_ViewCaption; } }
    }

    public class GridOptionsEditForm { public EditFormModifiedAction ActionOnModifiedRowChange { get; set; } public bool ShowOnDoubleClick { get; set; } public bool ShowOnEnterKey { get; set; } public bool ShowOnF2Key { get; set; } }
    public class GridOptionsFind { public int FindDelay { get; set; } public bool AllowFindPanel { get; set; } public bool AlwaysVisible { get; set; } public bool ShowCloseButton { get; set; } public bool ShowFindButton { get; set; } }

    public partial class GridView
    {
        private readonly GridOptionsEditForm m_OptionsEditForm = new GridOptionsEditForm();
        private readonly GridOptionsFind m_OptionsFind = new GridOptionsFind();
        public GridOptionsEditForm OptionsEditForm { get { return m_OptionsEditForm; } }
        public GridOptionsFind OptionsFind { get { return m_OptionsFind; } }

        public event EventHandler RowCountChanged;
        public event EventHandler ShownEditor;

        /// <summary>The number of data rows (the filter and new-item rows not counted).</summary>
        public int DataRowCount { get { return RowCount; } }

        public bool IsFilterRow(int rowHandle) { return rowHandle == GridControl.AutoFilterRowHandle; }

        /// <summary>True while a column holds an error set with SetColumnError.</summary>
        public bool HasColumnErrors { get { return _columnErrors.Count > 0; } }

        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }
        /// <summary>
        /// In this stub the handle is returned unchanged. DevExpress maps a sorted or filtered row
        /// handle to its index in the data source.
        /// </summary>
        public int GetDataSourceRowIndex(int rowHandle) { return rowHandle; }
        public int GetFocusedDataSourceRowIndex() { return GetDataSourceRowIndex(FocusedRowHandle); }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            object value = GetRowCellValue(rowHandle, column);
            // Gives the raw value's ToString(). DevExpress applies the column's display format and
            // editor.
            return value == null || value is DBNull ? string.Empty : value.ToString();
        }

        public void ShowEditor() { OpenCheckEditor(); if (ShownEditor != null) ShownEditor(this, EventArgs.Empty); }
        /// <summary>
        /// The body is empty, so no editor value is posted. DevExpress saves the active editor's
        /// value to the cell.
        /// </summary>
        public override void PostEditor() { }

        /// <summary>Raises RowCountChanged (the data shown changed).</summary>
        public void RaiseRowCountChanged() { if (RowCountChanged != null) RowCountChanged(this, EventArgs.Empty); }

        /// <summary>Restores a layout written by SaveLayoutToStream; columns it does not name keep theirs.</summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            // Only FieldName, Width, VisibleIndex and Visible are read. DevExpress layouts also
            // restore sorting, filters and other view settings.
            XDocument document = XDocument.Load(stream);
            foreach (XElement element in document.Root.Elements("Column"))
            {
                GridColumn column = Columns[(string)element.Attribute("FieldName")];
                if (column == null) continue;
                column.Width = (int)element.Attribute("Width");
                column.VisibleIndex = (int)element.Attribute("VisibleIndex");
                column.Visible = (bool)element.Attribute("Visible");
            }
        }

        private List<GridColumn> ExportColumns()
        {
            return Columns.Cast<GridColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        }

        private void ExportDelimited(string filePath, string separator, Func<string, string> quote)
        {
            var columns = ExportColumns();
            var text = new StringBuilder();
            text.AppendLine(string.Join(separator, columns.Select(c => quote(c.Caption ?? c.FieldName))));
            for (int row = 0; row < DataRowCount; row++)
                text.AppendLine(string.Join(separator, columns.Select(c => quote(GetRowCellDisplayText(row, c)))));
            File.WriteAllText(filePath, text.ToString());
        }

        public void ExportToCsv(string filePath) { ExportDelimited(filePath, ",", s => "\"" + s.Replace("\"", "\"\"") + "\""); }
        /// <summary>
        /// Writes tab-separated text, not a real xlsx workbook as DevExpress does.
        /// </summary>
        public void ExportToXlsx(string filePath) { ExportDelimited(filePath, "\t", s => s); }
        /// <summary>
        /// The options are ignored.
        /// </summary>
        public void ExportToXlsx(string filePath, DevExpress.XtraPrinting.XlsxExportOptionsEx options) { ExportToXlsx(filePath); }
        /// <summary>
        /// Writes tab-separated text, not a PDF document as DevExpress does.
        /// </summary>
        public void ExportToPdf(string filePath) { ExportDelimited(filePath, "\t", s => s); }

        public void ExportToHtml(string filePath)
        {
            var columns = ExportColumns();
            var html = new StringBuilder("<html><body><table>");
            html.Append("<tr>").Append(string.Concat(columns.Select(c => "<th>" + WebUtility.HtmlEncode(c.Caption ?? c.FieldName) + "</th>"))).Append("</tr>");
            for (int row = 0; row < DataRowCount; row++)
                html.Append("<tr>").Append(string.Concat(columns.Select(c => "<td>" + WebUtility.HtmlEncode(GetRowCellDisplayText(row, c)) + "</td>"))).Append("</tr>");
            html.Append("</table></body></html>");
            File.WriteAllText(filePath, html.ToString());
        }
    }
}
