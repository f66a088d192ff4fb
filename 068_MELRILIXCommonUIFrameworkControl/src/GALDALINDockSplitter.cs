namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Custom implementation of the DockSplitter component.
    /// </summary>
    public class GALDALINDockSplitter : DevComponents.WpfDock.DockSplitter 
    {
    }
}
