/*
 * Subclasses the ribbon library's ButtonEx and adds no members.
 */
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    public class GaldalinButtonEx : DevComponents.WpfRibbon.ButtonEx
    {
    }
}
