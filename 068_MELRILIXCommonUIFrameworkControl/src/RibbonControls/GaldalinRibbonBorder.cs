/*
 * RibbonBorder subclass; its empty constructor adds no behaviour beyond the base.
 */
using DevComponents.WpfRibbon;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    /// <exclude/>
    public class GaldalinRibbonBorder : RibbonBorder
    {
        public GaldalinRibbonBorder()
        {
            
        }
    }
}
