namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Custom implementation of the DockWindowGroup component.
    /// </summary>
    public class GALDALINDockWindowGroup : DevComponents.WpfDock.DockWindowGroup 
    {
    }
}
