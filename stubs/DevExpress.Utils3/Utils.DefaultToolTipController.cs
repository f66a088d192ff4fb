// Stands in for more of DevExpress' ToolTipController (DevExpress.Utils): the shared default controller the editors
// use and its HideHint, which has nothing to hide as the stand-in shows no hints.
namespace DevExpress.Utils
{
    public partial class ToolTipController
    {
        public static ToolTipController DefaultController { get; } = new ToolTipController();

        public void HideHint() { }
    }
}
