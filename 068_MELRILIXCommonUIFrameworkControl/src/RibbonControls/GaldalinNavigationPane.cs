/*
 * Subclasses NavigationPane; its constructor only calls the base constructor.
 */
using DevComponents.WpfRibbon;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    public class GaldalinNavigationPane : NavigationPane
    {
        public GaldalinNavigationPane()
            : base()
        {
        }
    }
}
