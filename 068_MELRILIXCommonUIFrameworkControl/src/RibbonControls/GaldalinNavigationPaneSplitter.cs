/*
 * Subclasses NavigationPaneSplitter; its constructor only calls the base one, so behavior is
 * unchanged.
 */
using DevComponents.WpfRibbon;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    public class GaldalinNavigationPaneSplitter : NavigationPaneSplitter
    {
        public GaldalinNavigationPaneSplitter()
            : base()
        {
        }
    }
}
