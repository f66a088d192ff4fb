namespace MELRILIX.CommonUIFramework.Controls
{
    using DevComponents.WpfDock;

    /// <summary>
    /// Custom implementation of the DockWindowInfo component.
    /// </summary>
    internal class GALDALINDockWindowInfo : DockWindowInfo
    {
    }
}
