/*
 * Subclasses PaneItem; its constructor only calls the base constructor.
 */
using DevComponents.WpfRibbon;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    public class GaldalinPaneItem : PaneItem
    {
        public GaldalinPaneItem()
            : base()
        {
        }
    }
}
