namespace MELRILIX.CommonUIFramework.Controls
{
    using System.Windows;
    using System.Windows.Markup;

    /// <summary>
    /// Custom implementation of the SplitPanel component.
    /// </summary>
    [ContentProperty("Children")]
    [Localizability(LocalizationCategory.Ignore)]
    public class GALDALINSplitPanel : DevComponents.WpfDock.SplitPanel
    {
    }
}
