/*
 * A control with no members of its own that points its default style key at its own type, so a
 * style keyed by it draws it.
 */
using System.Windows.Controls;
namespace MELRILIX.CommonUIFramework.Controls
{
    public class MonthCalendarTitle : Control
    {
        //Static constructor:
        static MonthCalendarTitle()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthCalendarTitle), new System.Windows.FrameworkPropertyMetadata(typeof(MonthCalendarTitle)));
        }

    }
}
