// Stands in for DevExpress.XtraGrid.GridControl.InvalidRowHandle (DevExpress grid): the handle of no row, which 022's
// selected-workpapers dialog tests the focused row against: the views' own (BaseView.InvalidRowHandle).
namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        public const int InvalidRowHandle = DevExpress.XtraGrid.Views.Base.BaseView.InvalidRowHandle;
    }
}
