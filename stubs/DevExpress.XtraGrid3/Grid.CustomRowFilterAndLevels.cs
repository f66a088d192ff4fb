// Stand-in for the vendor's grid library (DevExpress.XtraGrid): what the trial balance UI's grids (129) call: the
// CustomRowFilter event, asked about each shown row when the data is refreshed; a row its handler marks handled and
// not visible is hidden.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base
{
    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow) { ListSourceRow = listSourceRow; Visible = true; }
        public int ListSourceRow { get; private set; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

    public abstract partial class ColumnView
    {
        public event RowFilterEventHandler CustomRowFilter;

        /// <summary>Whether the row is shown, as a CustomRowFilter handler decided; null when none did.</summary>
        internal bool? RaiseCustomRowFilter(int listSourceRow)
        {
            var e = new RowFilterEventArgs(listSourceRow);
            if (CustomRowFilter != null) CustomRowFilter(this, e);
            return e.Handled ? e.Visible : (bool?)null;
        }
    }
}

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary>Shows or hides each shown row as the view's CustomRowFilter handlers decide.</summary>
        internal void ApplyCustomRowFilter()
        {
            var view = MainView as ColumnView;
            var manager = _table.DataSource == null ? null : BindingContext[_table.DataSource] as CurrencyManager;
            if (view == null || manager == null) return;
            manager.SuspendBinding();
            for (var i = 0; i < _table.Rows.Count; i++)
            {
                var visible = view.RaiseCustomRowFilter(i);
                if (visible != null) _table.Rows[i].Visible = visible.Value;
            }
            manager.ResumeBinding();
        }
    }
}

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary>Raised after DataSource has been set and the main view rebuilt its columns.</summary>
        public event EventHandler DataSourceChanged;
    }
}

// What the trial balance UI's grid dialogs (129: view setup, write-up journals) call besides: column options, locating
// and selecting cells, the grid's level tree, group summaries, the editor and layout options, and column errors with
// an error type.
namespace DevExpress.XtraGrid
{
    /// <summary>A level of a grid's detail tree: the relation whose rows it shows.</summary>
    public class GridLevelNode
    {
        private readonly GridLevelNodeCollection m_Nodes = new GridLevelNodeCollection();
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get { return m_Nodes; } }
    }

    public class GridLevelNodeCollection : System.Collections.Generic.List<GridLevelNode> { }

    public partial class GridControl
    {
        private readonly GridLevelNode m_LevelTree = new GridLevelNode();
        /// <summary>The root of the detail levels: the main view's level.</summary>
        public GridLevelNode LevelTree { get { return m_LevelTree; } }
    }

    /// <summary>A summary shown in the group rows, over <c>FieldName</c>, in the column <c>ShowInGroupColumnFooter</c>.</summary>
    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem(DevExpress.Data.SummaryItemType summaryType, string fieldName, DevExpress.XtraGrid.Columns.GridColumn showInGroupColumnFooter, string displayFormat)
            : base(summaryType, fieldName, displayFormat)
        {
            ShowInGroupColumnFooter = showInGroupColumnFooter;
        }
        public DevExpress.XtraGrid.Columns.GridColumn ShowInGroupColumnFooter { get; set; }
    }

    public class GridGroupSummaryItemCollection : System.Collections.Generic.List<GridSummaryItem>
    {
        public void AddRange(GridSummaryItem[] items) { base.AddRange(items); }
    }

    public partial class GridColumnSummaryItem
    {
        public GridColumnSummaryItem(DevExpress.Data.SummaryItemType summaryType) { SummaryType = summaryType; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class OptionsColumn
    {
        public DevExpress.Utils.DefaultBoolean AllowMerge { get; set; }
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsBehavior
    {
        public DevExpress.Utils.EditorShowMode EditorShowMode { get; set; }
        public bool CopyToClipboardWithColumnHeaders { get; set; } = true;
    }

    /// <summary>Whether a restored layout adds the data's new columns and drops the columns the data no longer has.</summary>
    public class OptionsLayoutColumns
    {
        public bool AddNewColumns { get; set; } = true;
        public bool RemoveOldColumns { get; set; } = true;
    }

    public partial class GridOptionsLayout
    {
        private readonly OptionsLayoutColumns _columns = new OptionsLayoutColumns();
        public OptionsLayoutColumns Columns { get { return _columns; } }
        public bool StoreAllOptions { get; set; }
    }

    public partial class GridView
    {
        private readonly GridGroupSummaryItemCollection _groupSummary = new GridGroupSummaryItemCollection();

        public GridGroupSummaryItemCollection GroupSummary { get { return _groupSummary; } }
        public bool ActiveFilterEnabled { get; set; } = true;
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        /// <summary>Raised before the focus leaves a row; a handler may refuse it.</summary>
        public event RowAllowEventHandler BeforeLeaveRow;

        /// <summary>Asks the BeforeLeaveRow handlers whether the focused row may be left.</summary>
        internal bool AllowLeaveRow(int rowHandle)
        {
            var e = new RowAllowEventArgs(rowHandle, true);
            if (BeforeLeaveRow != null) BeforeLeaveRow(this, e);
            return e.Allow;
        }

        /// <summary>Focuses the cell of <paramref name="column"/> in the row and selects that row.</summary>
        public void SelectCell(int rowHandle, GridColumn column)
        {
            if (rowHandle != FocusedRowHandle && !AllowLeaveRow(FocusedRowHandle)) return;
            FocusedRowHandle = rowHandle;
            FocusedColumn = column;
            SelectRow(rowHandle);
        }

        /// <summary>The handle of the first row whose field holds the value; InvalidRowHandle when none does.</summary>
        public int LocateByValue(string fieldName, object value)
        {
            var data = DataSource as System.Data.DataView;
            if (data != null && data.Table.Columns.Contains(fieldName))
                for (var i = 0; i < data.Count; i++)
                    if (Equals(data[i][fieldName], value)) return i;
            return InvalidRowHandle;
        }

        public void InvalidateRowCell(int rowHandle, GridColumn column) { if (GridControl != null) GridControl.RefreshRows(); }
        public void UpdateSummary() { if (GridControl != null) GridControl.RefreshRows(); }
        public void UpdateTotalSummary() { if (GridControl != null) GridControl.RefreshRows(); }

        /// <summary>Sets a column error of the given kind.</summary>
        public void SetColumnError(GridColumn column, string errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType errorType)
        {
            SetColumnError(column, errorText);
            if (column != null) _columnErrorTypes[column] = errorType;
        }
    }
}

// The default alignment of a cell's text, which the trial balance UI's tax groupings grid (129) sets per row; the shown
// table asks the view's handlers for it as it formats each cell.
namespace DevExpress.XtraGrid.Views.Base
{
    public class RowCellAlignmentEventArgs : EventArgs
    {
        public RowCellAlignmentEventArgs(int rowHandle, GridColumn column, DevExpress.Utils.HorzAlignment horzAlignment) { RowHandle = rowHandle; Column = column; HorzAlignment = horzAlignment; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public DevExpress.Utils.HorzAlignment HorzAlignment { get; set; }
    }

    public delegate void RowCellAlignmentEventHandler(object sender, RowCellAlignmentEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        public event RowCellAlignmentEventHandler RowCellDefaultAlignment;

        /// <summary>The alignment the RowCellDefaultAlignment handlers give the cell (Default when there are none).</summary>
        internal DevExpress.Utils.HorzAlignment GetRowCellDefaultAlignment(int rowHandle, GridColumn column)
        {
            var e = new RowCellAlignmentEventArgs(rowHandle, column, DevExpress.Utils.HorzAlignment.Default);
            if (RowCellDefaultAlignment != null && column != null) RowCellDefaultAlignment(this, e);
            return e.HorzAlignment;
        }
    }
}

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        private void ApplyCellAlignment(DevExpress.XtraGrid.Views.Grid.GridView view, DataGridViewCellFormattingEventArgs e)
        {
            var column = view.Columns[_table.Columns[e.ColumnIndex].DataPropertyName];
            switch (view.GetRowCellDefaultAlignment(e.RowIndex, column))
            {
                case DevExpress.Utils.HorzAlignment.Near: e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft; break;
                case DevExpress.Utils.HorzAlignment.Center: e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter; break;
                case DevExpress.Utils.HorzAlignment.Far: e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; break;
            }
        }
    }
}

// The sorted columns and the editor-hidden event, which the trial balance UI's fund grids (129) use.
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary>Raised after a cell's editor has closed.</summary>
        public event EventHandler HiddenEditor;

        /// <summary>The columns the rows are sorted by.</summary>
        public System.Collections.Generic.List<GridColumn> SortedColumns
        {
            get { return Columns.Cast<GridColumn>().Where(c => c.SortOrder != DevExpress.Data.ColumnSortOrder.None).ToList(); }
        }
    }
}

// The row object of a handle asked of any view (the tax groupings dialog asks its grids' main views).
namespace DevExpress.XtraGrid.Views.Base
{
    public abstract partial class BaseView
    {
        public object GetRow(int rowHandle) { return (this as DevExpress.XtraGrid.Views.Grid.GridView)?.GetRow(rowHandle); }
    }
}

// What the trial balance UI's group classifications editor (129) calls besides: the new-row event in the grid views'
// namespace (where the vendor declares it), the editor a column really uses, the kind of a column error, the point a
// popup menu is asked for, and column options.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class InitNewRowEventArgs : RowEventArgs { public InitNewRowEventArgs(int rowHandle) : base(rowHandle) { } }
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public partial class PopupMenuShowingEventArgs
    {
        /// <summary>Where the menu is to show, in the grid's coordinates.</summary>
        public System.Drawing.Point Point { get; set; }
    }

    public partial class GridView
    {
        private readonly System.Collections.Generic.Dictionary<GridColumn, DevExpress.XtraEditors.DXErrorProvider.ErrorType> _columnErrorTypes = new System.Collections.Generic.Dictionary<GridColumn, DevExpress.XtraEditors.DXErrorProvider.ErrorType>();

        /// <summary>The kind of the error a column holds: None without an error, else the kind it was set with (Default when none was given).</summary>
        public DevExpress.XtraEditors.DXErrorProvider.ErrorType GetColumnErrorType(GridColumn column)
        {
            if (string.IsNullOrEmpty(GetColumnError(column))) return DevExpress.XtraEditors.DXErrorProvider.ErrorType.None;
            DevExpress.XtraEditors.DXErrorProvider.ErrorType type;
            return _columnErrorTypes.TryGetValue(column, out type) ? type : DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract partial class ColumnView
    {
        public void SelectRow(int rowHandle) { var grid = this as DevExpress.XtraGrid.Views.Grid.GridView; if (grid != null) grid.SelectRow(rowHandle); }
        public void ShowEditor() { var grid = this as DevExpress.XtraGrid.Views.Grid.GridView; if (grid != null) grid.ShowEditor(); }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        public System.Drawing.StringAlignment ImageAlignment { get; set; }
        /// <summary>The editor the column's cells use: its own, or the one the view gives its data type.</summary>
        public DevExpress.XtraEditors.Repository.RepositoryItem RealColumnEdit
        {
            get { var view = View as ColumnView; return ColumnEdit ?? (view == null ? null : view.GetRowCellRepositoryItem(0, this)); }
        }
    }

    public partial class OptionsColumn
    {
        public bool AllowSize { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
    }
}
