/*
 * Decides how a change to the editor's FilterText is searched. When the trimmed text has at least
 * MinimumCharactersTyped characters (2 by default) and differs from the previous trimmed text
 * ignoring case, it enables a 500 ms DispatcherTimer. On its tick the timer calls DoRemoteSearch
 * once and then stops. When changed text is shorter than the minimum, it stops the timer and runs
 * DoLocalSearch right away.
 */
using System;
using System.Windows.Threading;
using System.ComponentModel;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    public class TimerHandler
    {
        private DispatcherTimer _timer;
        private const int TIMER_INTERVAL_MILLISECONDS = 500;
        private const int MIN_CHARS_TYPED = 2;
        private GALDALINMultiColumnComboEditor _multiComboEditor;

        /// <summary>
        /// Checked on every FilterText change, so changing it after construction takes effect on
        /// the next edit.
        /// </summary>
        public int MinimumCharactersTyped
        {
            get;
            set;
        }

        private string _previousTextValue = String.Empty;

        public TimerHandler(GALDALINMultiColumnComboEditor multiComboEditor)
        {
            _multiComboEditor = multiComboEditor;
            _timer = new DispatcherTimer();
            _timer.Interval = new TimeSpan(0, 0, 0, 0, TIMER_INTERVAL_MILLISECONDS);
            _timer.Tick += new EventHandler(Timer_Tick);
            MinimumCharactersTyped = MIN_CHARS_TYPED;

            //Tracking updates to the Filter Text Property.
            DependencyPropertyDescriptor dpFilterText =
                DependencyPropertyDescriptor.FromProperty(GALDALINMultiColumnComboEditor.FilterTextProperty, typeof(GALDALINMultiColumnComboEditor));
            dpFilterText.AddValueChanged(_multiComboEditor, (o, e) =>
            {
                GALDALINMultiColumnComboEditor hostControl = o as GALDALINMultiColumnComboEditor;
                if (hostControl != null)
                {
                    // For example, with previous "ab", typing "AB " changes nothing because the
                    // trimmed texts are equal ignoring case. Deleting down to "a" stops the timer
                    // and runs a local search for "a". Clearing the box runs a local search with
                    // an empty string, which keeps every item.
                    if (hostControl.FilterText.Trim().Length >= this.MinimumCharactersTyped &&
                        !string.Equals(_previousTextValue.Trim(), hostControl.FilterText.Trim(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        _timer.IsEnabled = true;
                    }
                    else if (hostControl.FilterText.Trim().Length < this.MinimumCharactersTyped &&
                        !string.Equals(_previousTextValue.Trim(), hostControl.FilterText.Trim(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        _timer.IsEnabled = false;
                        _multiComboEditor.DoLocalSearch(hostControl.FilterText.Trim());
                    }

                    // The previous value is updated after every change, including changes that
                    // started nothing.
                    _previousTextValue = hostControl.FilterText.Trim();
                }

            });
        }

        public bool IsTimerEnabled
        {
            get
            {
                return _timer.IsEnabled;
            }
            set
            {
                _timer.IsEnabled = value;
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            //Marked this method as internal as we do not want to expose the Framework level Events to the outside world.
            //in order to achieve that, we would have to expose these methods as external methods.
            _multiComboEditor.DoRemoteSearch();
            // Turning the timer off after one search keeps the remote search one-shot until a
            // later qualifying edit enables it again.
            _timer.IsEnabled = false;
        }
    }
}
