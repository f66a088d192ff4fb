/*
 * A WPF toolbar of clock buttons for the clock tied to one workproduct, keyed by the byte
 * WorkproductCode, that passes every action to an IClockSuiteService. A control built with a
 * service hooks Loaded. That handler disables the control when there is no service or the user
 * lacks clock authorization; otherwise it asks the service for the status. Status bytes 0, 1 and 2
 * (not present, running, paused) decide which buttons are enabled or visible, on load, when the
 * code changes, and when ClockStatusChanged reports a status for the same code. Start subscribers
 * fill a ClockData before the service starts the clock, and that object is kept for stop
 * subscribers and the stop call.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// This class represents the user control defined for WorkproductTimerStatusBar.
    /// </summary>
    public partial class WorkproductTimerStatusBar : UserControl
    {
        /// <summary>
        /// For use in Design time, do not use this constructor,
        ///</summary>
        public WorkproductTimerStatusBar()
        {
            // Without a service, Loaded is never hooked, every click returns immediately, and
            // setting WorkproductCode leaves all buttons disabled.
            InitializeComponent();
        }

        /// <summary>
        /// Constructs an instance of the <see cref="WorkproductTimerStatusBar"/> class.
        /// </summary>
        /// <param name="clockService">To manage the Clock.</param>
        public WorkproductTimerStatusBar(IClockSuiteService clockService)
        {
            this._clockService = clockService;
            InitializeComponent();
            // Only controls built with a service run the load-time authorization check.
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
                // Stored before the refresh so that the status query uses the new code.
                this._workproductCode = value;
                this.EnableDisableControlsOnLoad();
            }
        }

        #endregion

        /// <summary>
        /// Null for the design-time constructor, which is why each handler checks it first.
        /// </summary>
        private IClockSuiteService _clockService;
        private byte _workproductCode;
        /// <summary>
        /// Set only after StartClock reports success; null until then, and passed as is both to
        /// stop subscribers and to StopClock.
        /// </summary>
        private ClockData _currentClockData;
        
        #region Constants

        /// <summary>
        /// Status bytes compared against GetClockStatus results and event statuses; any other value
        /// hides Pause, disables Resume and Start, but still enables Open.
        /// </summary>
        private const byte _clockNotPresent = 0;
        private const byte _clockRunning = 1;
        private const byte _clockPaused = 2;

        #endregion

        /// <summary>
        /// clock start notifications passed to user.
        /// </summary>
        public event EventHandler<ClockData> GetDetailsOnStartOfClock;

        /// <summary>
        /// clock stop notifications passed to user.
        /// </summary>
        public event EventHandler<ClockData> GetDetailsOnStopOfClock;

        /// <summary>
        /// notification from firm for the clock on a wokproduct.
        /// </summary>
        /// <param name="sender">ClockService or Clock as sender.</param>
        /// <param name="e">Clock Status event to indicate details of the clock.</param>
        public void ClockStatusChanged(object sender, ClockStatusEventArgs e)
        {
            // Code 0 is rejected outright, so a bar whose own code is still 0 never reacts; any
            // other code must equal this bar's code.
            if (e.WorkproductCode == 0 || e.WorkproductCode != this.WorkproductCode)
                return;

            this.EnableDisableControlsUsingNewStatus(e.NewStatus);
        }

        #region Event handlers

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            // A new object on each click, filled in by GetDetailsOnStartOfClock subscribers before
            // the service reads it.
            ClockData clockData = new ClockData();

            if (this.GetDetailsOnStartOfClock != null)
                this.GetDetailsOnStartOfClock(this, clockData);

            bool isSuccessStart = this._clockService.StartClock(this.WorkproductCode, clockData, null);
            // When the start fails, the data kept from an earlier start stays in place.
            if(isSuccessStart)
                this._currentClockData = clockData;
        }

        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            this._clockService.PauseClock(this.WorkproductCode);
        }

        private void btnResume_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            this._clockService.ResumeClock(this.WorkproductCode);
        }
        
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            // Subscribers get the same object that StopClock receives next, so any property they
            // change is what the service sees; it is null if no start has succeeded here.
            if (this.GetDetailsOnStopOfClock != null)
                this.GetDetailsOnStopOfClock(this, this._currentClockData);

            this._clockService.StopClock(this.WorkproductCode, this._currentClockData, null);
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            this._clockService.DeleteClock(this.WorkproductCode);
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            this._clockService.OpenClock(this.WorkproductCode, null);
        }

        private void btnStopandRestart_Click(object sender, RoutedEventArgs e)
        {
            if (this._clockService == null)
                return;

            this._clockService.RestartClock(this.WorkproductCode);
        }

        private void CommonTimerStatusBar_Loaded(object sender, RoutedEventArgs e)
        {
            // Missing service or missing permission disables the whole control and skips the
            // status query.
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
                    this._clockService.GetClockStatus(this.WorkproductCode));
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
        /// enables Delete, Stop, Stop-and-restart and Open. Status 2 shows an enabled Resume and
        /// hides Pause. Status 0 enables only Start and shows a disabled Resume. A value such as 3
        /// leaves only Open enabled.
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
                this.btnPause.IsEnabled = true;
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

            // Start is allowed only when the workproduct has no clock, so this bar cannot start a
            // second one over a running or paused clock.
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
