using DevComponents.WpfRibbon;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    /// <summary>
    /// Represents a tool tip containing additional information about a control for Ribbon users. 
    /// SuperToolTips are generally rendered when the user hovers their mouse over a RibbonButton, 
    /// RibbonToggleButton or RibbonCheckBox.
    /// </summary>
    /// <remarks>See <a href="/ribbon/raw/pages/Supertooltips.html">Super Tooltips</a> for more information.</remarks>
    /// <exclude/>
    public class GaldalinRibbonSuperToolTip : SuperToolTip
    {
        public GaldalinRibbonSuperToolTip()
        { 
        
        }
    }
}
