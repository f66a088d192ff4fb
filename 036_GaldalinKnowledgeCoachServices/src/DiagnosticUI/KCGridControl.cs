// The handler KCGridControl's designer code (DiagnosticUI.cs) attaches to the grid view's PopupMenuShowing event,
// declared nowhere in the tree: the grid's own menus (column header, group panel, footer) are not offered; the
// control shows its own row menu (RightContentMenu) on mouse-up.
using DevExpress.XtraGrid.Views.Grid;

namespace Galdalin.KnowledgeCoach.Services.DiagnosticUI
{
    public partial class KCGridControl
    {
        private void gridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            e.Allow = false;
        }
    }
}
