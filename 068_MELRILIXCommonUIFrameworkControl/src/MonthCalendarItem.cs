/*
 * A list item container that takes its default style by its own type. Its empty right-button
 * override skips ListBoxItem's own handling of that press, which would otherwise select the item.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class MonthCalendarItem : ListBoxItem
    {

        //Static constructor:
        static MonthCalendarItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthCalendarItem), new System.Windows.FrameworkPropertyMetadata(typeof(MonthCalendarItem)));
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
        }

    }
}
