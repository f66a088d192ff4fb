using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    /// <summary>
    /// This class defines the Routed Command of RemoteSearchRoutedCommand. This is a static member
    /// of multiSelectDropDown class.
    /// </summary>
    public partial class MultiSelectDropdown
    {
        /// <summary>
        /// Bound to Ctrl+M, and it raises OnRemoteSearchExecuted.
        /// </summary>
        public static RoutedCommand RemoteSearchRoutedCommand = new RoutedCommand();
        /// <summary>
        /// Bound to Ctrl+A on the text box at Loaded.
        /// </summary>
        public static RoutedCommand SelectAllRoutedCommand = new RoutedCommand();
    }
}
