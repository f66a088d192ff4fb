/*
 * A control with no members of its own that points its default style key at its own type, so a
 * style keyed by this type sets its look.
 */
using System.Windows.Controls;
namespace MELRILIX.CommonUIFramework.Controls
{
    public class MonthCalendarWeekNumber : Control
    {
        //Static constructor:
        static MonthCalendarWeekNumber()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthCalendarWeekNumber), new System.Windows.FrameworkPropertyMetadata(typeof(MonthCalendarWeekNumber)));
        }
    }
}
