using DevExpress.XtraGrid.Views.Grid;

namespace QuaneDor.UI
{
    /// <summary>
    /// The rows ticked in the grid's check-box column (the view's CheckBoxRowSelect selection).
    /// </summary>
    public class GridCheckMarksSelection
    {
        public GridCheckMarksSelection(GridView view)
        {
            View = view;
        }

        public GridView View { get; private set; }

        public int SelectedCount { get { return View.SelectedRowsCount; } }

        public bool IsRowSelected(int rowHandle) { return View.IsRowSelected(rowHandle); }

        public void ClearSelection() { View.ClearSelection(); }
    }
}
