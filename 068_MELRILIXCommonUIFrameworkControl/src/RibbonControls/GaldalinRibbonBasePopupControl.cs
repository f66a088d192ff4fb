using DevComponents.WpfRibbon;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    /// <summary>
    /// BasePopupControl is a class which represents a popup control on a Ribbon.
    /// </summary>
    /// <exclude/>
    public class GaldalinRibbonBasePopupControl : BasePopupControl
    {
        public GaldalinRibbonBasePopupControl()
        { 
        
        }
    }
}
