using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Arguments of the page changed event of the pagination control.
    /// </summary>
    public class PageChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Page is one-based, matching the page selector values.
        /// </summary>
        public int Page { get; set; }
        public int RecordsPerPage { get; set; }
    }
}
