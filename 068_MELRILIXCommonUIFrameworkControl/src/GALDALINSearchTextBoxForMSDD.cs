using System.Windows;
using System.Windows.Controls.Primitives;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// The search text box of the multi-select drop-down (the FilterTextBox part of the large-list combo editor):
    /// a search text box that also reports a click on its search icon button as SearchIconButtonClicked.
    /// </summary>
    public class GALDALINSearchTextBoxForMSDD : GALDALINSearchTextBox
    {
        public static readonly RoutedEvent SearchIconButtonClickedEvent = EventManager.RegisterRoutedEvent(
            "SearchIconButtonClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GALDALINSearchTextBoxForMSDD));

        public GALDALINSearchTextBoxForMSDD()
        {
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(delegate
            {
                RaiseEvent(new RoutedEventArgs(SearchIconButtonClickedEvent, this));
            }));
        }

        public event RoutedEventHandler SearchIconButtonClicked
        {
            add { AddHandler(SearchIconButtonClickedEvent, value); }
            remove { RemoveHandler(SearchIconButtonClickedEvent, value); }
        }
    }
}
