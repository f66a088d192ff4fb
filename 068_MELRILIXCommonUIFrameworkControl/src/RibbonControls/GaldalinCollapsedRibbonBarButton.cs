/*
 * Subclasses the ribbon library's CollapsedRibbonBarButton and adds no members.
 */
using DevComponents.WpfRibbon;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    public class GaldalinCollapsedRibbonBarButton : CollapsedRibbonBarButton
    {
    }
}
