// Stand-in for the vendor's grid library (DevExpress.XtraGrid.Views.Grid): whether a row is among the selected rows
// (033_QuaneDor's check-box row selection).
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        public bool IsRowSelected(int rowHandle) { return Array.IndexOf(GetSelectedRows(), rowHandle) >= 0; }
    }
}
