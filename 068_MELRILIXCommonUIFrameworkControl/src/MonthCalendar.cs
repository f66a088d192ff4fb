using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// The month calendar shown in the drop-down of GALDALINDatePicker: a selected date kept within
    /// MinDate..MaxDate, the month on view, and the commands that move it.
    /// </summary>
    public class MonthCalendar : Control, IDisposable
    {
        /// <summary>
        /// Handled through the CommandBindings set in the constructor, so template elements can
        /// target them.
        /// </summary>
        public static readonly RoutedCommand PreviousCommand = new RoutedCommand("Previous", typeof(MonthCalendar));
        public static readonly RoutedCommand NextCommand = new RoutedCommand("Next", typeof(MonthCalendar));
        public static readonly RoutedCommand GotoCommand = new RoutedCommand("Goto", typeof(MonthCalendar));

        public static readonly DependencyProperty MinDateProperty = DependencyProperty.Register(
            "MinDate", typeof(DateTime), typeof(MonthCalendar), new FrameworkPropertyMetadata(DateTime.MinValue));

        public static readonly DependencyProperty MaxDateProperty = DependencyProperty.Register(
            "MaxDate", typeof(DateTime), typeof(MonthCalendar), new FrameworkPropertyMetadata(DateTime.MaxValue));

        public static readonly DependencyProperty SelectedDateProperty = DependencyProperty.Register(
            "SelectedDate", typeof(DateTime?), typeof(MonthCalendar),
            new FrameworkPropertyMetadata(null, OnSelectedDateChanged, CoerceSelectedDate));

        /// <summary>
        /// Registered statically, so the default is the first day of the month current when the
        /// type is first initialised, not when an instance is made.
        /// </summary>
        public static readonly DependencyProperty VisibleMonthProperty = DependencyProperty.Register(
            "VisibleMonth", typeof(DateTime), typeof(MonthCalendar),
            new FrameworkPropertyMetadata(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1), OnVisibleMonthChanged));

        public static readonly RoutedEvent DateSelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "DateSelectionChanged", RoutingStrategy.Bubble, typeof(DateSelectionChangedEventHandler), typeof(MonthCalendar));

        public static readonly RoutedEvent VisibleMonthChangedEvent = EventManager.RegisterRoutedEvent(
            "VisibleMonthChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<DateTime>), typeof(MonthCalendar));

        public MonthCalendar()
        {
            // VisibleMonth is always day 1, so AddMonths never has to clip the day.
            CommandBindings.Add(new CommandBinding(PreviousCommand, delegate { VisibleMonth = VisibleMonth.AddMonths(-1); }));
            CommandBindings.Add(new CommandBinding(NextCommand, delegate { VisibleMonth = VisibleMonth.AddMonths(1); }));
            CommandBindings.Add(new CommandBinding(GotoCommand, delegate(object s, ExecutedRoutedEventArgs e)
            {
                // Parameters that are not a DateTime are ignored. The setter snaps a DateTime to
                // day 1.
                if (e.Parameter is DateTime)
                {
                    VisibleMonth = (DateTime)e.Parameter;
                }
            }));
        }

        public DateTime MinDate
        {
            get { return (DateTime)GetValue(MinDateProperty); }
            set { SetValue(MinDateProperty, value); }
        }

        public DateTime MaxDate
        {
            get { return (DateTime)GetValue(MaxDateProperty); }
            set { SetValue(MaxDateProperty, value); }
        }

        public DateTime? SelectedDate
        {
            get { return (DateTime?)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        /// <summary>First day of the month on view.</summary>
        public DateTime VisibleMonth
        {
            get { return (DateTime)GetValue(VisibleMonthProperty); }
            // Normalised to the first of the month; for example, the 17th becomes the 1st of the
            // same month and year.
            set { SetValue(VisibleMonthProperty, new DateTime(value.Year, value.Month, 1)); }
        }

        public event DateSelectionChangedEventHandler DateSelectionChanged
        {
            add { AddHandler(DateSelectionChangedEvent, value); }
            remove { RemoveHandler(DateSelectionChangedEvent, value); }
        }

        public event RoutedPropertyChangedEventHandler<DateTime> VisibleMonthChanged
        {
            add { AddHandler(VisibleMonthChangedEvent, value); }
            remove { RemoveHandler(VisibleMonthChangedEvent, value); }
        }

        /// <summary>The day item of the given date, when that day is shown.</summary>
        public MonthCalendarItem GetContainerFromDate(DateTime date)
        {
            MonthCalendarContainer container = GetTemplateChild("PART_MonthContainer") as MonthCalendarContainer;
            if (container == null)
            {
                return null;
            }
            foreach (object item in container.Items)
            {
                CalendarDate day = item as CalendarDate;
                // Compares date parts only, so the time of day on either side is ignored. Items
                // that are not CalendarDate are skipped.
                if (day != null && day.Date.Date == date.Date)
                {
                    // Null when no container has been generated for the day.
                    return container.ItemContainerGenerator.ContainerFromItem(item) as MonthCalendarItem;
                }
            }
            return null;
        }

        /// <summary>
        /// After this, the three commands are no longer handled by this calendar.
        /// </summary>
        public void Dispose()
        {
            CommandBindings.Clear();
        }

        private static object CoerceSelectedDate(DependencyObject d, object value)
        {
            MonthCalendar mc = (MonthCalendar)d;
            DateTime? date = (DateTime?)value;
            // Bounds are inclusive. A date outside MinDate..MaxDate keeps the current value, so
            // the set is silently rejected. Null is always accepted.
            if (date.HasValue && (date.Value < mc.MinDate || date.Value > mc.MaxDate))
            {
                return mc.SelectedDate;
            }
            return value;
        }

        private static void OnSelectedDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendar mc = (MonthCalendar)d;
            DateTime? newDate = (DateTime?)e.NewValue;
            if (newDate.HasValue)
            {
                // Selecting a date brings its month into view, so VisibleMonthChanged is raised
                // before DateSelectionChanged. Clearing the selection leaves the month as it is.
                mc.VisibleMonth = newDate.Value;
            }
            mc.RaiseEvent(new DateSelectionChangedEventArgs((DateTime?)e.OldValue, newDate, DateSelectionChangedEvent, mc));
        }

        private static void OnVisibleMonthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendar mc = (MonthCalendar)d;
            // Raised for every month change, whether it comes from commands, selection or a direct
            // set.
            mc.RaiseEvent(new RoutedPropertyChangedEventArgs<DateTime>((DateTime)e.OldValue, (DateTime)e.NewValue, VisibleMonthChangedEvent));
        }
    }

    /// <summary>One day shown by the MonthCalendar (the content of a MonthCalendarItem).</summary>
    public class CalendarDate
    {
        public CalendarDate(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; private set; }
    }

    public class DateSelectionChangedEventArgs : RoutedEventArgs
    {
        public DateSelectionChangedEventArgs(DateTime? oldDate, DateTime? newDate, RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
            OldDate = oldDate;
            NewDate = newDate;
        }

        public DateTime? OldDate { get; private set; }

        public DateTime? NewDate { get; private set; }
    }
}
