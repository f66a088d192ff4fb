// Stand-in for the vendor's grid library (DevExpress.XtraGrid.Views.Grid): what the data grid control
// (060_GaldalinDataGridControl) calls besides Views.Grid.cs: adding, committing, selecting and deleting rows,
// Enter-key navigation, and columns the program made that outlive a new data source.
using System.Collections;
using System.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        private DataRowView _newRow;

        /// <summary>A new data source keeps the columns the program made; only a view without columns makes one per field.</summary>
        internal override void SetDataSource(object dataSource)
        {
            GridColumn[] own = new GridColumn[Columns.Count];
            ((ICollection)Columns).CopyTo(own, 0);
            _newRow = null;
            base.SetDataSource(dataSource);
            if (own.Length == 0) return;
            Columns.Clear();
            foreach (GridColumn column in own) Columns.Add(column);
        }

        /// <summary>Starts a new row and focuses it; it joins the data once committed (UpdateCurrentRow).</summary>
        public void AddNewRow()
        {
            DataView view = DataSource as DataView;
            if (view == null) return;
            UpdateCurrentRow();
            _newRow = view.AddNew();
            FocusedRowHandle = view.Count - 1;
        }

        /// <summary>Commits the edits of the focused row (and a new row) to the data.</summary>
        public void UpdateCurrentRow()
        {
            if (_newRow != null) { _newRow.EndEdit(); _newRow = null; }
            DataRow row = GetDataRow(FocusedRowHandle);
            if (row != null && row.RowState != DataRowState.Detached) row.EndEdit();
            RefreshRow(FocusedRowHandle);
        }

        /// <summary>The selected row handles: the rows selected in the grid with multi-select, else the focused row.</summary>
        public int[] GetSelectedRows()
        {
            if (OptionsSelection.MultiSelect) return GridControl == null ? new int[0] : GridControl.GetSelectedTableRows();
            return FocusedRowHandle >= 0 && FocusedRowHandle < RowCount ? new int[] { FocusedRowHandle } : new int[0];
        }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        /// <summary>Deletes the row from the data (a new row not yet committed is dropped).</summary>
        public void DeleteRow(int rowHandle)
        {
            DataView view = DataSource as DataView;
            if (view == null || rowHandle < 0 || rowHandle >= view.Count) return;
            if (_newRow != null && view[rowHandle].Row == _newRow.Row) { _newRow.CancelEdit(); _newRow = null; }
            else view[rowHandle].Delete();
            // The focus stays on a row: the last one when the focused row was past the end.
            if (FocusedRowHandle >= RowCount) FocusedRowHandle = RowCount > 0 ? RowCount - 1 : InvalidRowHandle;
            RefreshRow(rowHandle);
        }
    }

    public partial class GridOptionsNavigation
    {
        private bool _enterMoveNextColumn;
        /// <summary>Whether Enter moves the focus to the next column.</summary>
        public bool EnterMoveNextColumn { get { return _enterMoveNextColumn; } set { _enterMoveNextColumn = value; } }
    }
}
