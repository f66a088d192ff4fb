// Stand-in for the vendor's grid library (DevExpress.XtraGrid): what the workpaper properties dialog
// (145_DorraVia) calls besides the other files here: the grid's repository items, a column's tag and its
// sort, group, focus and read-only options, cell values by row handle and field, column errors, and the
// focused-row, showing-editor and validating-editor events of a grid view.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        private RepositoryItemCollection _repositoryItems;
        public RepositoryItemCollection RepositoryItems
        {
            get { if (_repositoryItems == null) _repositoryItems = new RepositoryItemCollection(); return _repositoryItems; }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumnCollection
    {
        public void AddRange(GridColumn[] columns) { foreach (GridColumn column in columns) Add(column); }
    }

    public partial class GridColumn
    {
        public object Tag { get; set; }
    }

    public partial class OptionsColumn
    {
        private bool _allowFocus = true;
        public DefaultBoolean AllowSort { get; set; }
        public DefaultBoolean AllowGroup { get; set; }
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get { return _allowFocus; } set { _allowFocus = value; } }
    }

    public partial class OptionsColumnFilter
    {
        private bool _immediateUpdateAutoFilter = true;
        public bool ImmediateUpdateAutoFilter { get { return _immediateUpdateAutoFilter; } set { _immediateUpdateAutoFilter = value; } }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class CustomRowCellEditEventArgs
    {
        public RepositoryItem RepositoryItem { get; set; }
    }

    public partial class GridView
    {
        private readonly Dictionary<GridColumn, string> _columnErrors = new Dictionary<GridColumn, string>();

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CancelEventHandler ShowingEditor;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;

        /// <summary>Row handles are the rows' places in the shown data: a handle is valid while such a row exists.</summary>
        public bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }
        public int GetRowHandle(int dataSourceIndex) { return dataSourceIndex; }

        /// <summary>The row object of a handle (a DataRowView of a table's data, else the list's item), or null.</summary>
        public object GetRow(int rowHandle)
        {
            System.Collections.IList rows = DataSource as System.Collections.IList;
            return rows == null || !IsValidRowHandle(rowHandle) ? null : rows[rowHandle];
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            DataRow row = GetDataRow(rowHandle);
            return row == null || !row.Table.Columns.Contains(fieldName) ? null : row[fieldName];
        }
        public object GetRowCellValue(int rowHandle, GridColumn column) { return column == null ? null : GetRowCellValue(rowHandle, column.FieldName); }
        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(FocusedRowHandle, fieldName); }

        /// <summary>Sets the cell of the field: through its column when the view has one (raising CellValueChanged), else in the data.</summary>
        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            GridColumn column = Columns[fieldName];
            if (column != null) { SetRowCellValue(rowHandle, column, value); return; }
            DataRow row = GetDataRow(rowHandle);
            if (row == null) return;
            row[fieldName] = value ?? DBNull.Value;
            RefreshRow(rowHandle);
        }

        /// <summary>Marks the column of the focused row with an error text; an empty text clears it.</summary>
        public void SetColumnError(GridColumn column, string errorText)
        {
            if (column == null) return;
            if (string.IsNullOrEmpty(errorText)) _columnErrors.Remove(column); else _columnErrors[column] = errorText;
        }
        public string GetColumnError(GridColumn column) { string text; return column != null && _columnErrors.TryGetValue(column, out text) ? text : string.Empty; }
        public new void ClearColumnErrors() { _columnErrors.Clear(); }

        /// <summary>Focuses a row and raises FocusedRowChanged when the focus moves.</summary>
        public void RaiseFocusedRowChanged(int prevFocusedRowHandle)
        {
            FocusedRowChangedEventHandler handler = FocusedRowChanged;
            if (handler != null && prevFocusedRowHandle != FocusedRowHandle) handler(this, new FocusedRowChangedEventArgs(prevFocusedRowHandle, FocusedRowHandle));
        }

        /// <summary>Asks the ShowingEditor handlers whether the focused cell may open its editor; true when allowed.</summary>
        public bool RaiseShowingEditor()
        {
            CancelEventArgs e = new CancelEventArgs();
            CancelEventHandler handler = ShowingEditor;
            if (handler != null) handler(this, e);
            return !e.Cancel;
        }

        /// <summary>Lets the ValidatingEditor handlers check (and change) the value the focused cell's editor posts.</summary>
        public BaseContainerValidateEditorEventArgs RaiseValidatingEditor(object value)
        {
            BaseContainerValidateEditorEventArgs e = new BaseContainerValidateEditorEventArgs(value);
            BaseContainerValidateEditorEventHandler handler = ValidatingEditor;
            if (handler != null) handler(this, e);
            return e;
        }

        /// <summary>Lets the CustomRowCellEdit handlers choose the editor of a cell.</summary>
        public RepositoryItem GetCustomRowCellEdit(int rowHandle, GridColumn column)
        {
            CustomRowCellEditEventArgs e = new CustomRowCellEditEventArgs(rowHandle);
            e.Column = column;
            e.RepositoryItem = column.ColumnEdit;
            CustomRowCellEditEventHandler handler = (CustomRowCellEditEventHandler)Events[customRowCellEdit];
            if (handler != null) handler(this, e);
            return e.RepositoryItem;
        }
    }
}
