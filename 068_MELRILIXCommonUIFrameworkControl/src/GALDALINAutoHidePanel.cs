namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Custom implementation of the AutoHidePanel component.
    /// </summary>
    public class GALDALINAutoHidePanel : DevComponents.WpfDock.AutoHidePanel
    {
    }
}
