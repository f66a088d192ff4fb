using DevComponents.WpfRibbon;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    /// <summary>
    /// Provides a border for <see cref="Button">Buttons</see> when they are in Ribbon format.
    /// </summary>
    /// <remarks>See <see cref="Button">Buttons</see> topic for detailed information about buttons.</remarks>
    /// <exclude/>
    public class GaldalinRibbonButtonBorder : ButtonBorder
    {
        public GaldalinRibbonButtonBorder()
        {
            
        }
    }
}
