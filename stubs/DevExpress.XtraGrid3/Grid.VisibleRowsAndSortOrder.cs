// Stands in for more of DevExpress' grid (DevExpress.XtraGrid), as 129's classifications view uses it: the rows before
// and after a row (row handles are the view's row indexes here; int.MinValue where there is none), the new item row's
// handle, a column's fixed width and sort order (sorting the view's rows), focusing the view's grid, and dropping the
// edits of the focused row.
using System.Data;
using DevExpress.Data;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        public const int NewItemRowHandle = BaseGridController.NewItemRowHandle;
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        private ColumnSortOrder _sortOrder;

        public ColumnSortOrder SortOrder
        {
            get { return _sortOrder; }
            set
            {
                _sortOrder = value;
                var data = View?.DataSource as DataView;
                if (data != null) data.Sort = value == ColumnSortOrder.None ? string.Empty : "[" + FieldName + "]" + (value == ColumnSortOrder.Descending ? " DESC" : " ASC");
            }
        }
    }

    public partial class OptionsColumn
    {
        public bool FixedWidth { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract partial class ColumnView
    {
        public void MakeRowVisible(int rowHandle) { MakeRowVisible(rowHandle, false); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        public int GetPrevVisibleRow(int rowHandle) { return rowHandle > 0 && rowHandle < RowCount ? rowHandle - 1 : int.MinValue; }

        public int GetNextVisibleRow(int rowHandle) { return rowHandle >= 0 && rowHandle + 1 < RowCount ? rowHandle + 1 : int.MinValue; }

        public bool IsNewItemRow(int rowHandle) { return rowHandle == GridControl.NewItemRowHandle; }

        public void Focus() { GridControl?.Focus(); }

        public void CancelUpdateCurrentRow()
        {
            var data = DataSource as DataView;
            if (data != null && FocusedRowHandle >= 0 && FocusedRowHandle < data.Count) data[FocusedRowHandle].Row.RejectChanges();
        }
    }
}
