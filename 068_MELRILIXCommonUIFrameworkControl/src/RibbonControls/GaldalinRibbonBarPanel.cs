/*
 * RibbonBarPanel subclass; the empty constructor leaves base behaviour unchanged.
 */
using DevComponents.WpfRibbon;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    public class GaldalinRibbonBarPanel : RibbonBarPanel
    {
        public GaldalinRibbonBarPanel()
        {

        }
    }
}
