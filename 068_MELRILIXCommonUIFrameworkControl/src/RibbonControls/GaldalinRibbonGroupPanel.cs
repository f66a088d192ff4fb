/*
 * GroupPanel subclass whose empty constructor adds no behaviour beyond the base class.
 */
using DevComponents.WpfRibbon;
using System.Windows;


namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    /// <exclude/>
    public class GaldalinRibbonGroupPanel : GroupPanel
{ 
        public GaldalinRibbonGroupPanel()
        { 
        
        }

}
}
