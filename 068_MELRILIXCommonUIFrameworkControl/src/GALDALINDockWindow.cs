namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Custom implementation of the DockWindow component.
    /// </summary>
    public class GALDALINDockWindow : DevComponents.WpfDock.DockWindow
    {
    }
}
