// Stand-in for the vendor's grid library (DevExpress.XtraGrid.Views.Base / .Views.Grid): what the tick-mark
// definition window (042_GaldalinTickMarkModel) calls besides the other files: a cell's changed value (raised when
// the shown table commits an edit, and by SetRowCellValue), setting a cell's value and selecting a row.
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.Base
{
    public class CellValueChangedEventArgs : RowEventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) : base(rowHandle) { Column = column; Value = value; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public partial class GridView
    {
        private CellValueChangedEventHandler _cellValueChanged;
        private bool _listensToTable;

        public event CellValueChangedEventHandler CellValueChanged
        {
            add
            {
                _cellValueChanged += value;
                if (!_listensToTable && GridControl != null) { GridControl.ListenToCellValues(this); _listensToTable = true; }
            }
            remove { _cellValueChanged -= value; }
        }

        internal void RaiseCellValueChanged(CellValueChangedEventArgs e)
        {
            CellValueChangedEventHandler h = _cellValueChanged;
            if (h != null) h(this, e);
        }

        /// <summary>Sets the cell's value in the data and raises CellValueChanged, as the grid does.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            System.Data.DataRow row = GetDataRow(rowHandle);
            if (row == null || column == null) return;
            row[column.FieldName] = value ?? DBNull.Value;
            RefreshRow(rowHandle);
            RaiseCellValueChanged(new CellValueChangedEventArgs(rowHandle, column, value));
        }

        /// <summary>Selects the row (adds it to the selection).</summary>
        public void SelectRow(int rowHandle)
        {
            if (GridControl != null) GridControl.SelectTableRow(rowHandle);
        }
    }
}

namespace DevExpress.XtraGrid
{
    using DevExpress.XtraGrid.Views.Base;

    public partial class GridControl
    {
        /// <summary>An edit the shown table commits is passed on to the view as its CellValueChanged.</summary>
        internal void ListenToCellValues(GridView view)
        {
            _table.CellValueChanged += delegate (object sender, DataGridViewCellEventArgs e)
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                GridColumn column = view.Columns[_table.Columns[e.ColumnIndex].DataPropertyName];
                if (column == null) return;
                view.RaiseCellValueChanged(new CellValueChangedEventArgs(e.RowIndex, column, _table.Rows[e.RowIndex].Cells[e.ColumnIndex].Value));
            };
        }

        internal void SelectTableRow(int rowIndex)
        {
            if (rowIndex >= 0 && rowIndex < _table.Rows.Count) _table.Rows[rowIndex].Selected = true;
        }
    }
}
