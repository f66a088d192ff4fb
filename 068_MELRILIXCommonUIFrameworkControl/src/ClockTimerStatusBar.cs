/*
 * A WPF toolbar of clock buttons for one clock, identified by the Guid ClockId, that passes every
 * button action to an IClockCommonService. A control built with a service hooks Loaded. That
 * handler disables the whole control when there is no service or the user lacks clock
 * authorization; otherwise it asks the service for the clock's status. Status bytes 0, 1 and 2
 * (not present, running, paused) decide which buttons are enabled or visible, on load, whenever
 * ClockId or WorkproductCode is set, and when ClockStatusChanged reports a status for this clock.
 * Start subscribers fill a ClockCommonData before the service starts the clock, and that data is
 * kept for stop subscribers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// This class represents the user control defined for ClockTimerStatusBar.
    /// </summary>
    public partial class ClockTimerStatusBar : UserControl
    {
        /// <summary>
        /// For use in Design time, do not use this constructor,
        ///</summary>
        public ClockTimerStatusBar()
        {
            // This constructor leaves _clockService null and never hooks Loaded, so every click
            // handler returns at once and setting ClockId or WorkproductCode leaves all buttons
            // disabled.
            InitializeComponent();
        }

        /// <summary>
        /// Constructs an instance of the <see cref="ClockTimerStatusBar"/> class.
        /// </summary>
        /// <param name="clockService">To manage the Clock.</param>
        public ClockTimerStatusBar(IClockCommonService clockService)
        {
            this._clockService = clockService;
            InitializeComponent();
            // Loaded is hooked only here, so only controls built with a service run the load-time
            // authorization check.
            this.Loaded += CommonTimerStatusBar_Loaded;
        }

        #region Properties

        /// <summary>
        /// Workproduct Code.
        /// </summary>
        public byte WorkproductCode
        {
            get
            {
                return this._workproductCode;
            }
            set
            {
                // The refresh runs before the new code is stored, but the status query is keyed by
                // ClockId, so the result does not depend on this order.
                this.EnableDisableControlsOnLoad();
                this._workproductCode = value;
            }
        }

        /// <summary>
        /// Clock Id.
        /// </summary>
        public Guid ClockId
        {
            get
            {
                return this._clockId;
            }
            set
            {
                // Stored first so that the refresh below asks the service for the new clock's
                // status.
                this._clockId = value;
                this.EnableDisableControlsOnLoad();
            }
        }

        #endregion

        /// <summary>
        /// Null when the design-time constructor is used, which is why each handler checks it
        /// before calling the service.
        /// </summary>
        private IClockCommonService _clockService;
        private Guid _clockId;
        private byte _workproductCode;
        /// <summary>
        /// Set only after a start that returns a non-empty id, and handed unchanged to stop
        /// subscribers; null until then.
        /// </summary>
        private ClockCommonData _currentClockData;

        #region Constants

        /// <summary>
        /// Status bytes compared against GetClockStatus results and ClockStatusEventArgs.NewStatus;
        /// any other value falls into the not-running branch of the button logic.
        /// </summary>
        private const byte _clockNotPresent = 0;
        private const byte _clockRunning = 1;
        private const byte _clockPaused = 2;

        #endregion

        /// <summary>
        /// clock start notifications passed to user.
        /// </summary>
        public event EventHandler<ClockCommonData> GetDetailsOnStartOfClock;

        /// <summary>
        /// clock stop notifications passed to user.
        /// </summary>
        public event EventHandler<ClockCommonData> GetDetailsOnStopOfClock;

        /// <summary>
        /// notification from firm for the clock on a wokproduct.
        /// </summary>
        /// <param name="sender">ClockService or Clock as sender.</param>
        /// <param name="e">Clock Status event to indicate details of the clock.</param>
        public void ClockStatusChanged(object sender, ClockStatusEventArgs e)
        {
            // Events for other clocks are dropped, and an empty event id is rejected even when
            // this bar's ClockId is also empty, so a bar with no clock assigned never reacts.
            if ((e.ClockId == Guid.Empty) || e.ClockId != this.ClockId)
                return;

            this.EnableDisableControlsUsingNewStatus(e.NewStatus);
        }

        #region Event handlers

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            // A new object on each click, which GetDetailsOnStartOfClock subscribers fill in
            // before the service receives it.
            ClockCommonData clockData = new ClockCommonData();

            if (this.GetDetailsOnStartOfClock != null)
                this.GetDetailsOnStartOfClock(this, clockData);

            Guid newClockId = this._clockService.StartClock(this.WorkproductCode, clockData,
                SilentStart.UserOption, null);
            // An empty id means no clock was started, so the data kept from an earlier start stays
            // in place.
            if (newClockId != Guid.Empty)
                this._currentClockData = clockData;
        }

        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            this._clockService.PauseClock(this.ClockId);
        }

        private void btnResume_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            this._clockService.ResumeClock(this.ClockId);
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            // Subscribers run before the service stops the clock, and they receive null if no
            // start has succeeded through this bar.
            if (this.GetDetailsOnStopOfClock != null)
                this.GetDetailsOnStopOfClock(this, this._currentClockData);

            this._clockService.StopClock(this.ClockId, null);
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            this._clockService.DeleteClock(this.ClockId);
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            this._clockService.OpenClock(this.ClockId, null);
        }

        private void btnStopandRestart_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            this._clockService.RestartClock(this.ClockId);
        }

        private void CommonTimerStatusBar_Loaded(object sender, RoutedEventArgs e)
        {
            // Missing service or missing permission disables the whole control, buttons included,
            // and skips the status query.
            if (this._clockService == null || !this._clockService.IsUserAuthorizedForClocks())
            {
                this.IsEnabled = false;
                return;
            }

            this.EnableDisableControlsOnLoad();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Disbles all buttons.
        /// Sets pause and resume by the current clock status.
        /// </summary>
        private void EnableDisableControlsOnLoad()
        {
            // Every button is switched off first so none keeps an earlier enabled state; with no
            // service, only this reset and the next two lines apply.
            this.btnStartClock.IsEnabled =
            this.btnResume.IsEnabled =
            this.btnPause.IsEnabled =
            this.btnOpen.IsEnabled =
            this.btnDelete.IsEnabled =
            this.btnStopandRestart.IsEnabled =
            this.btnStop.IsEnabled =
            false;

            // True only when a service exists, and then overwritten by the status-based call
            // below; with no service, Start stays disabled.
            this.btnStartClock.IsEnabled = this.GetControlStatus();
            this.btnResume.Visibility = Visibility.Collapsed;
            if (this._clockService != null)
                this.EnableDisableControlsUsingNewStatus(
                    this._clockService.GetClockStatus(this.ClockId));
        }

        /// <summary>
        /// Determines whether the clock buttons can be enabled.
        /// </summary>
        /// <returns>Status of the controls.</returns>
        private bool GetControlStatus()
        {
            return this._clockService != null;
        }

        /// <summary>
        /// Worked cases: status 1 shows an enabled Pause, collapses Resume, disables Start, and
        /// enables Delete, Stop, Stop-and-restart and Open. Status 2 swaps Pause for an enabled
        /// Resume. Status 0 enables only Start and shows a disabled Resume. An unknown value such
        /// as 3 disables everything except Open.
        /// </summary>
        private void EnableDisableControlsUsingNewStatus(byte newStatus)
        {
            // buttons common.
            this.btnPause.IsEnabled =
            this.btnResume.IsEnabled =
                true;

            this.btnDelete.IsEnabled =
                (newStatus == _clockPaused || newStatus == _clockRunning);

            // Pause, Resume buttons status.
            if (newStatus == _clockRunning)
            {
                this.btnResume.IsEnabled = false;
                this.btnPause.Visibility = Visibility.Visible;
                this.btnPause.IsEnabled= true;
                this.btnResume.Visibility = Visibility.Collapsed;
            }
            else if (newStatus == _clockPaused)
            {
                this.btnPause.Visibility = Visibility.Collapsed;
                this.btnPause.IsEnabled = false;
                this.btnResume.Visibility = Visibility.Visible;
                this.btnResume.IsEnabled = true;
            }
            else
            {
                this.btnPause.Visibility = Visibility.Collapsed;
                this.btnPause.IsEnabled = false;
                this.btnResume.Visibility = Visibility.Visible;
                this.btnResume.IsEnabled = false;
            }

            // Start is allowed only when no clock exists, so this bar cannot start a second clock
            // over a running or paused one.
            this.btnStartClock.IsEnabled = (newStatus == _clockNotPresent);
            this.btnStopandRestart.IsEnabled = (newStatus == _clockPaused || newStatus == _clockRunning);
            this.btnStop.IsEnabled = (newStatus == _clockPaused || newStatus == _clockRunning);

            // Open is enabled for every status except 0, including values outside the three
            // constants.
            this.btnOpen.IsEnabled = (newStatus != _clockNotPresent);            
        }

        #endregion
    }
}
