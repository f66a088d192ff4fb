/*
 * Subclasses the ribbon library's CollapsedRibbonBarPanel and adds no members.
 */
using DevComponents.WpfRibbon;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    public class GaldalinCollapsedRibbonBarPanel : CollapsedRibbonBarPanel
    {
    }
}
