/*
 * ButtonPanel subclass whose only member, an empty constructor, adds no behaviour.
 */
using DevComponents.WpfRibbon;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    public class GaldalinRibbonButtonPanel : ButtonPanel
    {
        public GaldalinRibbonButtonPanel()
        { 
        
        }
    }
}
