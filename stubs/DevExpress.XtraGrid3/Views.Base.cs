// Stand-in for the vendor's grid library (DevExpress.XtraGrid.Views.Base): the view base classes with only the
// members the product and the first commit's GridView partial call.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Never, Always, Auto }

    /// <summary>Handles the mouse and keyboard of a view.</summary>
    public class BaseViewHandler
    {
        public BaseViewHandler(BaseView view) { View = view; }
        public BaseView View { get; private set; }
    }

    /// <summary>The base of all views of a grid.</summary>
    public abstract partial class BaseView : Component, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        private GridControl _gridControl;
        private int _lockUpdate;
        private int _initCount;
        private bool _initialized;

        protected BaseView()
        {
            Name = string.Empty;
            ViewCaption = string.Empty;
            DataController = new BaseGridController();
        }

        public string Name { get; set; }
        public string ViewCaption { get; set; }
        public BaseGridController DataController { get; private set; }

        public GridControl GridControl
        {
            get { return _gridControl; }
            set { _gridControl = value; if (value != null && value.MainView == null) value.MainView = this; }
        }

        public abstract ViewStyles ViewStyles { get; }
        public virtual bool IsDefaultState { get { return true; } }
        public virtual bool IsDraggingState { get { return false; } }
        public virtual bool IsSizingState { get { return false; } }
        public virtual bool IsEditing { get { return false; } }
        public bool IsLoading { get { return _initCount > 0; } }
        public bool IsInitialized { get { return _initialized; } }
        public bool IsLockUpdate { get { return _lockUpdate > 0; } }
        public bool LayoutDirty { get; private set; }

        public BaseViewHandler Handler { get; protected set; }

        public virtual void BeginInit() { _initCount++; }
        public virtual void EndInit() { if (_initCount > 0) _initCount--; if (_initCount == 0) _initialized = true; }
        public void BeginUpdate() { _lockUpdate++; }
        public void EndUpdate() { if (_lockUpdate > 0) _lockUpdate--; if (_lockUpdate == 0) LayoutChanged(); }

        /// <summary>The layout must be worked out again: marks it dirty and repaints the grid.</summary>
        public virtual void LayoutChanged()
        {
            if (IsLoading || IsLockUpdate) return;
            SetLayoutDirty();
            if (GridControl != null) GridControl.ApplyColumns();
        }
        protected void LayoutChangedSynchronized() { LayoutChanged(); }
        protected void SetLayoutDirty() { LayoutDirty = true; if (GridControl != null) GridControl.RefreshRows(); }

        internal virtual void SetDataSource(object dataSource) { }

        protected virtual void VisualClientUpdateRowIndexes(int newTopRowIndex) { }
        protected virtual void VisualClientUpdateRows() { }
        protected virtual void VisualClientUpdateLayout() { }
        protected virtual void VisualClientUpdateScrollBar() { }
        protected virtual void VisualClientUpdateTotalSummary() { }
        protected virtual int VisualClientTopRowIndex { get { return 0; } }
        protected virtual int VisualClientPageRowCount { get { return 0; } }
    }

    /// <summary>The base of the views that show data in columns.</summary>
    public abstract partial class ColumnView : BaseView
    {
        private readonly ColumnViewOptionsBehavior _optionsBehavior;
        private readonly ColumnViewOptionsSelection _optionsSelection;
        private readonly ColumnViewOptionsView _optionsView;
        private object _editingValue;
        private int _focusedRowHandle = InvalidRowHandle;
        private static readonly object initNewRow = new object(), rowUpdated = new object(), validateRow = new object(), focusedColumnChanged = new object();

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
            _optionsBehavior = CreateOptionsBehavior();
            _optionsSelection = CreateOptionsSelection();
            _optionsView = CreateOptionsView();
        }

        protected virtual ColumnViewOptionsBehavior CreateOptionsBehavior() { return new ColumnViewOptionsBehavior(); }
        protected virtual ColumnViewOptionsSelection CreateOptionsSelection() { return new ColumnViewOptionsSelection(); }
        protected virtual ColumnViewOptionsView CreateOptionsView() { return new ColumnViewOptionsView(); }

        public ColumnViewOptionsBehavior OptionsBehavior { get { return _optionsBehavior; } }
        public ColumnViewOptionsSelection OptionsSelection { get { return _optionsSelection; } }
        public ColumnViewOptionsView OptionsView { get { return _optionsView; } }

        public GridColumnCollection Columns { get; private set; }
        /// <summary>The rows the view shows (a DataView over a table source, else the list source itself).</summary>
        public object DataSource { get; private set; }
        public int RowCount { get { System.Collections.IList rows = DataSource as System.Collections.IList; return rows == null ? 0 : rows.Count; } }

        public virtual GridColumn FocusedColumn { get; set; }
        public virtual object EditingValue { get { return _editingValue; } set { _editingValue = value; } }
        public DevExpress.XtraEditors.BaseEdit ActiveEditor { get; protected set; }

        public int FocusedRowHandle
        {
            get { return _focusedRowHandle; }
            // Focus changes raise no event here. DevExpress raises FocusedRowChanged.
            set { SetFocusedRowHandleCore(value); }
        }
        internal void SetFocusedRowHandleCore(int rowHandle) { _focusedRowHandle = rowHandle; }

        public event InitNewRowEventHandler InitNewRow { add { Events.AddHandler(initNewRow, value); } remove { Events.RemoveHandler(initNewRow, value); } }
        public event RowObjectEventHandler RowUpdated { add { Events.AddHandler(rowUpdated, value); } remove { Events.RemoveHandler(rowUpdated, value); } }
        public event ValidateRowEventHandler ValidateRow { add { Events.AddHandler(validateRow, value); } remove { Events.RemoveHandler(validateRow, value); } }
        public event FocusedColumnChangedEventHandler FocusedColumnChanged { add { Events.AddHandler(focusedColumnChanged, value); } remove { Events.RemoveHandler(focusedColumnChanged, value); } }

        protected virtual void RaiseInitNewRow(InitNewRowEventArgs e) { InitNewRowEventHandler h = (InitNewRowEventHandler)Events[initNewRow]; if (h != null) h(this, e); }
        protected virtual void RaiseRowUpdated(RowObjectEventArgs e) { RowObjectEventHandler h = (RowObjectEventHandler)Events[rowUpdated]; if (h != null) h(this, e); }
        protected virtual void RaiseValidateRow(ValidateRowEventArgs e) { ValidateRowEventHandler h = (ValidateRowEventHandler)Events[validateRow]; if (h != null) h(this, e); }
        protected virtual void DoFocusedColumnChanged(GridColumn prevFocusedColumn, GridColumn focusedColumn)
        {
            FocusedColumnChangedEventHandler h = (FocusedColumnChangedEventHandler)Events[focusedColumnChanged];
            if (h != null) h(this, new FocusedColumnChangedEventArgs(prevFocusedColumn, focusedColumn));
        }
        /// <summary>A row that could not be posted: the error goes up to the caller.</summary>
        protected virtual void OnPostRowException(ControllerRowExceptionEventArgs e) { throw e.Exception; }

        /// <summary>Builds one column per field of the data and keeps the rows (a table's as a DataView).</summary>
        internal override void SetDataSource(object dataSource)
        {
            DataTable table = dataSource as DataTable;
            DataView view = table != null ? table.DefaultView : dataSource as DataView;
            DataSource = view ?? dataSource as System.Collections.IList;
            // Existing columns are always replaced by one per field. DevExpress keeps columns
            // already defined and only auto-creates them when there are none.
            Columns.Clear();
            if (view == null)
            {
                foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(DataSource))
                    Columns.AddField(property.Name).ColumnType = property.PropertyType;
                return;
            }
            foreach (DataColumn dataColumn in view.Table.Columns)
            {
                GridColumn column = Columns.AddField(dataColumn.ColumnName);
                column.ColumnType = dataColumn.DataType;
            }
        }

        internal void OnColumnChanged(GridColumn column) { LayoutChanged(); }

        /// <summary>The data row at <paramref name="rowHandle"/>, or null for a handle that is no row.</summary>
        public DataRow GetDataRow(int rowHandle)
        {
            DataView view = DataSource as DataView;
            if (view == null || rowHandle < 0 || rowHandle >= view.Count) return null;
            return view[rowHandle].Row;
        }
        public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }

        /// <summary>The editor settings of a cell: the column's own, or the default one for the column's data type.</summary>
        public RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column)
        {
            if (column.ColumnEdit != null) return column.ColumnEdit;
            if (column.ColumnType == typeof(bool)) return new RepositoryItemCheckEdit();
            if (column.ColumnType == typeof(DateTime)) return new RepositoryItemDateEdit();
            return new RepositoryItem();
        }
        /// <summary>The text a filter value is shown as in the column.</summary>
        protected string GetFilterDisplayTextByColumn(GridColumn column, object value)
        {
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Only drops the editor reference. DevExpress validates and saves the editor's value
        /// before closing it.
        /// </summary>
        public void CloseEditor() { ActiveEditor = null; }
        /// <summary>
        /// Repaints the whole table, not just the given row.
        /// </summary>
        public virtual void RefreshRow(int rowHandle) { if (GridControl != null) GridControl.RefreshRows(); }
        /// <summary>
        /// The body is empty, so nothing scrolls. DevExpress scrolls the grid to show the row.
        /// </summary>
        public virtual void MakeRowVisible(int rowHandle, bool invalidate) { }
        public virtual void MoveLastVisible() { if (RowCount > 0) FocusedRowHandle = RowCount - 1; }

        public void RefreshData() { if (GridControl != null) GridControl.RefreshDataSource(); }
        public void ClearSelection() { if (GridControl != null) GridControl.ClearTableSelection(); }
        public void ClearSorting() { DataView view = DataSource as DataView; if (view != null) view.Sort = string.Empty; }
        public void ClearColumnsFilter() { DataView view = DataSource as DataView; if (view != null) view.RowFilter = string.Empty; }
        /// <summary>The stand-in groups nothing, so there is no grouping to clear.</summary>
        public void ClearGrouping() { }
        /// <summary>The stand-in keeps no column errors, so there are none to clear.</summary>
        public void ClearColumnErrors() { }
        /// <summary>The stand-in keeps no print/export document, so there is none to clear.</summary>
        public void ClearDocument() { }
    }

    public class ColumnViewOptionsBehavior : BaseOptions
    {
        public ColumnViewOptionsBehavior() { Editable = true; }
        public bool Editable { get; set; }
    }
    public class ColumnViewOptionsSelection : BaseOptions
    {
        public bool MultiSelect { get; set; }
    }
    public class ColumnViewOptionsView : BaseOptions
    {
    }

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
    }
    public delegate void RowEventHandler(object sender, RowEventArgs e);
    public class RowAllowEventArgs : RowEventArgs
    {
        public RowAllowEventArgs(int rowHandle, bool allow) : base(rowHandle) { Allow = allow; }
        public bool Allow { get; set; }
    }
    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);
    public class RowObjectEventArgs : RowEventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row) : base(rowHandle) { Row = row; }
        public object Row { get; private set; }
    }
    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);
    public class ValidateRowEventArgs : RowObjectEventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row) : base(rowHandle, row) { Valid = true; ErrorText = string.Empty; }
        public bool Valid { get; set; }
        public string ErrorText { get; set; }
    }
    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);
    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn) { PrevFocusedColumn = prevFocusedColumn; FocusedColumn = focusedColumn; }
        public GridColumn PrevFocusedColumn { get; private set; }
        public GridColumn FocusedColumn { get; private set; }
    }
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
    public class ColumnEventArgs : EventArgs
    {
        public ColumnEventArgs(GridColumn column) { Column = column; }
        public GridColumn Column { get; private set; }
    }
    public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);
    public class CustomColumnSortEventArgs : EventArgs
    {
        public GridColumn Column { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
    public class CustomDrawEventArgs : EventArgs
    {
        public Graphics Graphics { get; set; }
        public Rectangle Bounds { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);
    public class RowObjectCustomDrawEventArgs : CustomDrawEventArgs
    {
        public int RowHandle { get; set; }
    }
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);
    public class RowCellCustomDrawEventArgs : RowObjectCustomDrawEventArgs
    {
        public GridColumn Column { get; set; }
        public object CellValue { get; set; }
    }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public class DragObjectDropEventArgs : EventArgs { public object DragObject { get; set; } }
    public delegate void DragObjectDropEventHandler(object sender, DragObjectDropEventArgs e);
    public class DragObjectOverEventArgs : EventArgs { public object DragObject { get; set; } }
    public delegate void DragObjectOverEventHandler(object sender, DragObjectOverEventArgs e);
    public class DragObjectStartEventArgs : EventArgs
    {
        public DragObjectStartEventArgs(object dragObject) { DragObject = dragObject; Allow = true; }
        public object DragObject { get; private set; }
        public bool Allow { get; set; }
    }
    public delegate void DragObjectStartEventHandler(object sender, DragObjectStartEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo
    {
        /// <summary>The point that stands for "no mouse position".</summary>
        public static readonly Point EmptyPoint = new Point(-10000, -10000);
    }
}
