/*
 * A control with no members of its own that points its default style key at its own type, so a
 * style keyed by this type sets its look.
 */
using System.Windows.Controls;
namespace MELRILIX.CommonUIFramework.Controls
{
    public class MonthCalendarDayHeader : Control
    {
        //Static constructor:
        static MonthCalendarDayHeader()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthCalendarDayHeader), new System.Windows.FrameworkPropertyMetadata(typeof(MonthCalendarDayHeader)));
        }

    }
}
