namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Custom implementation of the FloatingWindow component.
    /// </summary>
    public class GALDALINFloatingWindow : DevComponents.WpfDock.FloatingWindow 
    {
    }
}
