using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Commands for DropDown controls
    /// </summary>
    public class DropDownImageComboBox
    {
        /// <summary>
        /// Click to be executed.
        /// </summary>
        public static RoutedCommand Click = new RoutedCommand("Click",
                                           typeof(DropDownImageComboBox));
    }
}
