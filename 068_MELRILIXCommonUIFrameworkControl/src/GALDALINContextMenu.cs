/*
 * Declares a WPF context menu that adds nothing to the base ContextMenu beyond its localization
 * category.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Localization tools treat this control's content under the Menu category.
    /// </summary>
    [Localizability(LocalizationCategory.Menu)]
    public class GALDALINContextMenu : ContextMenu
    {
        /// <summary>
        /// GALDALINContexMenu constructor.
        /// </summary>
        public GALDALINContextMenu()
        {
        }
    }
}
