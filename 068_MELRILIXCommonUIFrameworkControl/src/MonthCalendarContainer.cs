/*
 * A ListBox whose item containers are MonthCalendarItem objects; items that already are
 * MonthCalendarItem serve as their own containers, and no new one is made.
 */
using System.Windows;
using System.Windows.Controls;
namespace MELRILIX.CommonUIFramework.Controls
{
    public class MonthCalendarContainer : ListBox
    {
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is MonthCalendarItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new MonthCalendarItem();
        }

    }//EoM
}
