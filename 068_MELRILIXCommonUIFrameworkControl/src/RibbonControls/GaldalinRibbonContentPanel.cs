/*
 * RibbonContentPanel subclass with an empty constructor, so it behaves exactly like its base.
 */
using DevComponents.WpfRibbon;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    /// <exclude/>
    public class GaldalinRibbonContentPanel : RibbonContentPanel
    {
        public GaldalinRibbonContentPanel()
        {

        }
    }
}
