using DevComponents.WpfRibbon;
using System.Windows;
using System.Security.Permissions;
using System.Windows.Controls;
using MELRILIX.CommonUIFramework.Controls.RibbonControls;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    /// <summary>
    /// Represents an optional chrome area on a RibbonWindow.
    /// </summary>
    /// <exclude/>
    public class GaldalinRibbonBackgroundChrome : RibbonBackgroundChrome
    {
        public GaldalinRibbonBackgroundChrome()
        {
            
        }
    }
}
