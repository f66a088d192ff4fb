namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Custom implementation of the Dock Site component.
    /// </summary>
    public class GALDALINDockSite : DevComponents.WpfDock.DockSite 
    {
    }
}
