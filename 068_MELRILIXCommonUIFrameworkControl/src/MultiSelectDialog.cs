using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// The multi-select lookup dialog: a window whose Buttons name the button that closed it (the lookup dialogs
    /// MultiSelect and MultiSelectDialogN report it through DialogClosedEventArgs).
    /// </summary>
    public class MultiSelectDialog : Window
    {
        /// <summary>The buttons that close the dialog.</summary>
        public enum Buttons
        {
            AddResults,
            ReplaceAll,
            Cancel
        }
    }
}
