/*
 * RibbonTab subclass with an empty constructor that leaves all tab behaviour to its base.
 */
using DevComponents.WpfRibbon;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    /// <exclude/>
    public class GaldalinRibbonTab : RibbonTab
    {
        public GaldalinRibbonTab()
        {
            
        }
    }
}
