// Stand-in for the vendor's grid library (DevExpress.XtraGrid): only the members the product and the first
// commit's GridView partial (123_DevExpressXtraGridViewsGrid/src) call. The grid control shows its main view's
// data in a plain DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>Design-time contract of a grid view.</summary>
    public interface IGridDesignTime { }

    public class ViewRepositoryCollection : CollectionBase
    {
        public void AddRange(BaseView[] views) { foreach (BaseView view in views) List.Add(view); }
        public BaseView this[int index] { get { return (BaseView)List[index]; } }
    }

    /// <summary>The grid: holds views and shows the main view's rows.</summary>
    public partial class GridControl : UserControl, ISupportInitialize
    {
        private readonly DataGridView _table;
        private BaseView _mainView;
        private object _dataSource;
        private bool _applying;

        public GridControl()
        {
            ViewCollection = new ViewRepositoryCollection();
            _table = new DataGridView();
            _table.Dock = DockStyle.Fill;
            _table.AllowUserToAddRows = false;
            _table.AllowUserToDeleteRows = false;
            _table.RowHeadersWidth = 24;
            _table.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _table.DataBindingComplete += delegate { ApplyColumns(); };
            _table.CellFormatting += OnCellFormatting;
            _table.CurrentCellChanged += delegate { if (MainView is ColumnView && _table.CurrentCell != null) ((ColumnView)MainView).SetFocusedRowHandleCore(_table.CurrentCell.RowIndex); };
            // Commits a check box as soon as it is clicked, so CellValueChanged fires at once
            // rather than when the cell is left.
            _table.CurrentCellDirtyStateChanged += delegate { if (_table.IsCurrentCellDirty && _table.CurrentCell is DataGridViewCheckBoxCell) _table.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            _table.CellValueChanged += OnCellValueChanged;
            Controls.Add(_table);
        }

        public ViewRepositoryCollection ViewCollection { get; private set; }

        public BaseView MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                if (value != null && value.GridControl != this) value.GridControl = this;
                if (value != null && _dataSource != null) value.SetDataSource(_dataSource);
            }
        }

        public BaseView DefaultView { get { return MainView; } }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                if (MainView != null) MainView.SetDataSource(value);
                ColumnView view = MainView as ColumnView;
                _table.DataSource = view != null ? view.DataSource : value;
                ApplyColumns();
                if (DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty);
            }
        }

        public void RefreshDataSource()
        {
            ColumnView view = MainView as ColumnView;
            CurrencyManager manager = view != null && view.DataSource != null ? BindingContext[view.DataSource] as CurrencyManager : null;
            if (manager != null) manager.Refresh();
            ApplyCustomRowFilter();
            _table.Invalidate();
        }

        /// <summary>
        /// Both bodies are empty, so nothing is deferred between them. DevExpress holds back layout
        /// updates until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Copies the view's column settings (visibility, width, caption, editability) onto the shown table.</summary>
        internal void ApplyColumns()
        {
            ColumnView view = MainView as ColumnView;
            if (view == null || _applying) return;
            _applying = true;
            try
            {
                foreach (DataGridViewColumn shown in _table.Columns)
                {
                    GridColumn column = view.Columns[shown.DataPropertyName];
                    if (column == null) continue;
                    shown.Visible = column.Visible;
                    if (column.Width > 0) shown.Width = column.Width;
                    shown.HeaderText = column.GetCaption();
                    shown.ReadOnly = !column.OptionsColumn.AllowEdit;
                }
            }
            finally { _applying = false; }
        }

        internal void RefreshRows() { _table.Invalidate(); }
        internal void ClearTableSelection() { _table.ClearSelection(); }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            GridView view = MainView as GridView;
            if (view == null || e.RowIndex < 0) return;
            ApplyCellAlignment(view, e);
            AppearanceObject appearance = view.GetRowAppearance(e.RowIndex);
            if (appearance.BackColor != Color.Empty) e.CellStyle.BackColor = appearance.BackColor;
            if (appearance.ForeColor != Color.Empty) e.CellStyle.ForeColor = appearance.ForeColor;
            if (appearance.FontStyleDelta != FontStyle.Regular) e.CellStyle.Font = new Font(e.CellStyle.Font ?? Font, appearance.FontStyleDelta);
        }

        /// <summary>
        /// CheckedChanged is raised with a new, unshown CheckEdit carrying the cell value.
        /// DevExpress passes the in-place editor that changed.
        /// </summary>
        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            ColumnView view = MainView as ColumnView;
            if (view == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            GridColumn column = view.Columns[_table.Columns[e.ColumnIndex].DataPropertyName];
            RepositoryItemCheckEdit item = column == null ? null : column.ColumnEdit as RepositoryItemCheckEdit;
            if (item == null) return;
            object value = _table.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            CheckEdit editor = new CheckEdit();
            editor.Checked = value is bool && (bool)value;
            item.RaiseCheckedChanged(editor);
        }
    }

    public enum ColumnFilterType { None, Value, Custom, AutoFilter }
    public enum AutoFilterCondition { Default, Like, Equals, Contains }
    public enum ColumnFilterMode { Value, DisplayText }

    /// <summary>A column's filter: the criteria text, the caption shown for it and the value it was made from.</summary>
    public partial class ColumnFilterInfo
    {
        public static readonly ColumnFilterInfo Empty = new ColumnFilterInfo(string.Empty, string.Empty, null, ColumnFilterType.None);
        public ColumnFilterInfo(string filterString, string displayText, object value, ColumnFilterType type)
        {
            FilterString = filterString; DisplayText = displayText; Value = value; Type = type;
        }
        public string FilterString { get; private set; }
        public string DisplayText { get; private set; }
        public object Value { get; private set; }
        public ColumnFilterType Type { get; private set; }
    }

    public class GroupSummarySortInfoCollection : CollectionBase { }

    [Flags] public enum BehaviorOptionsFlags { None = 0, Editable = 1, AllowIncrementalSearch = 2, AutoExpandAllGroups = 4, RowAutoHeight = 8, MultiSelect = 16, AllowZoomDetail = 32, AllowExpandCollapse = 64, AllowFilter = 128, AllowSort = 256, AllowGroup = 512, AllowColumnMoving = 1024 }
    [Flags] public enum PrintOptionsFlags { None = 0, PrintHeader = 1, PrintFooter = 2, PrintGroupFooter = 4, PrintDetails = 8 }
    [Flags] public enum ViewOptionsFlags { None = 0, ShowGroupPanel = 1, ShowIndicator = 2, ShowHorzLines = 4, ShowVertLines = 8, ShowFooter = 16, ShowDetailButtons = 32, ShowColumnHeaders = 64, ColumnAutoWidth = 128 }
    [Flags] public enum MenuOptionsFlags { None = 0, EnableColumnMenu = 1, EnableFooterMenu = 2, EnableGroupPanelMenu = 4 }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class OptionsColumn
    {
        public OptionsColumn() { AllowEdit = true; AllowShowHide = true; }
        public bool AllowEdit { get; set; }
        public bool AllowShowHide { get; set; }
    }

    public partial class OptionsColumnFilter
    {
        public AutoFilterCondition AutoFilterCondition { get; set; }
        public ColumnFilterMode FilterMode { get; set; }
    }

    /// <summary>A grid column bound to one field of the view's data.</summary>
    public partial class GridColumn
    {
        private bool _visible = true;
        private int _width;
        private string _caption = string.Empty;
        private RepositoryItem _columnEdit;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn();
            OptionsFilter = new OptionsColumnFilter();
            FieldName = string.Empty;
        }
        public string FieldName { get; set; }
        public Type ColumnType { get; set; }
        public string Caption { get { return _caption; } set { _caption = value ?? string.Empty; Changed(); } }
        /// <summary>
        /// Visible and VisibleIndex are independent here. In DevExpress, hiding a column sets its
        /// VisibleIndex to -1.
        /// </summary>
        public bool Visible { get { return _visible; } set { _visible = value; Changed(); } }
        public int Width { get { return _width; } set { _width = value; Changed(); } }
        public RepositoryItem ColumnEdit { get { return _columnEdit; } set { _columnEdit = value; Changed(); } }
        public OptionsColumn OptionsColumn { get; private set; }
        public OptionsColumnFilter OptionsFilter { get; private set; }
        public ColumnView View { get; internal set; }

        /// <summary>The caption shown: the Caption, or the field name when no caption is set.</summary>
        public string GetCaption() { return string.IsNullOrEmpty(Caption) ? FieldName : Caption; }
        public ColumnFilterMode GetFilterMode() { return OptionsFilter.FilterMode; }

        private void Changed() { if (View != null) View.OnColumnChanged(this); }
    }

    public partial class GridColumnCollection : CollectionBase
    {
        private readonly ColumnView _view;
        public GridColumnCollection(ColumnView view) { _view = view; }
        public GridColumn this[int index] { get { return (GridColumn)List[index]; } }
        /// <summary>The column bound to <paramref name="fieldName"/>, or null.</summary>
        public GridColumn this[string fieldName]
        {
            get
            {
                foreach (GridColumn column in List) if (string.Equals(column.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return column;
                return null;
            }
        }
        public GridColumn AddField(string fieldName)
        {
            GridColumn column = new GridColumn();
            column.FieldName = fieldName;
            Add(column);
            return column;
        }
        public void Add(GridColumn column) { column.View = _view; List.Add(column); }
    }
}
