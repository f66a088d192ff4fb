// Stand-in for the vendor's grid library (DevExpress.XtraGrid): the grid view's MouseDown event that the trial balance
// UI's column setup and consolidate dialogs (129) handle (the grid control passes its table's mouse-downs on, see
// Views.Grid.GroupingAndHitInfo.cs), raised with DXMouseEventArgs so a handler can mark the click handled.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        public event MouseEventHandler MouseDown;

        internal void RaiseMouseDown(MouseEventArgs e)
        {
            if (MouseDown != null) MouseDown(this, DXMouseEventArgs.GetMouseArgs(e));
        }
    }
}
