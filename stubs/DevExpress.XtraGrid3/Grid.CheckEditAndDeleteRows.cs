// Stand-in for the vendor's grid library (DevExpress.XtraGrid*): what the trial balance UI's consolidate dialog (129)
// calls besides the other grid files: the cell hit test, the check editor a check column's cell opens (the view's
// active editor, whose toggling sets the cell), the filter menu options and the deleting of the selected rows.
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary>The field of the shown table's column under a point of this control, or null.</summary>
        internal string HitTestFieldName(Point point)
        {
            System.Windows.Forms.DataGridView.HitTestInfo hit = _table.HitTest(point.X - _table.Left, point.Y - _table.Top);
            return hit.ColumnIndex >= 0 ? _table.Columns[hit.ColumnIndex].DataPropertyName : null;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class ViewOptionsFilter
    {
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowFilterIncrementalSearch { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowMultiSelectInCheckedFilterPopup { get; set; } = true;
    }

    public partial class GridView
    {
        /// <summary>Deletes the selected rows (the focused one without multi-select), last first so the handles hold.</summary>
        public void DeleteSelectedRows()
        {
            foreach (int rowHandle in GetSelectedRows().OrderByDescending(h => h)) DeleteRow(rowHandle);
        }

        /// <summary>Opens a check editor on the focused cell of a check column: its value is the cell's, and its
        /// check changes are written to the cell and raised through the column's repository item.</summary>
        private void OpenCheckEditor()
        {
            GridColumn column = FocusedColumn;
            RepositoryItemCheckEdit item = column == null ? null : column.RealColumnEdit as RepositoryItemCheckEdit;
            if (item == null) return;
            int rowHandle = FocusedRowHandle;
            CheckEdit editor = new CheckEdit();
            editor.EditValue = GetRowCellValue(rowHandle, column);
            editor.CheckedChanged += (s, e) => { SetRowCellValue(rowHandle, column, editor.Checked); item.RaiseCheckedChanged(editor); };
            ActiveEditor = editor;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridHitInfo
    {
        /// <summary>True when the point is on a data cell.</summary>
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
    }
}
