using System;
using System.Collections.Generic;
using MELRILIX.CommonUIFramework.Controls.Dialogs;
using System.Windows.Controls;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls.UserControls
{
    /// <summary>
    /// Base class for all user controls in Axcess Common UI Framework.
    /// </summary>
    public class AxcessCommonUserControlBase : UserControl, IAnalyticsSupportedView
    {
        /// <summary>
        /// Timing starts at construction, not at load or show, so the reported span also covers
        /// time before the window appears.
        /// </summary>
        private readonly DateTime _timeWindowCreated = DateTime.Now;
        private DateTime _timeWindowClose;
        private Window _parentWindow;
        private string _titleToSetAtLoad;

        /// <summary>
        /// Constructor
        /// </summary>
        public AxcessCommonUserControlBase()
        { 
            this.Loaded += new RoutedEventHandler(AxcessCommonUserControlBase_Loaded);
        }

        /// <summary>
        /// Set <see cref="_parentWindow"/> and register to its <see cref="Window.Closed"/> -event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void AxcessCommonUserControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            // The host window is only known once the control is in a visual tree; before Loaded,
            // Title and DialogResult see null.
            _parentWindow = Window.GetWindow(this);

            if (_parentWindow != null)
            {
                // A title set before load is held here and applied now; null or whitespace leaves
                // the window's own title.
                if (!string.IsNullOrWhiteSpace(_titleToSetAtLoad))
                {
                    _parentWindow.Title = _titleToSetAtLoad;
                }

                // Loaded can fire more than once when the control is re-parented, and each firing
                // attaches this handler again.
                _parentWindow.Closed += new EventHandler(parentWindow_Closed);
            }
        }

        /// <summary>
        /// Remove event handler, register <see cref="_timeWindowClose"/> and send analytics.
        /// </summary>
        /// <param name="sender">Event sender (should be <see cref="_parentWindow"/> -window).</param>
        /// <param name="e">Event data.</param>
        private void parentWindow_Closed(object sender, EventArgs e)
        {
            if (_parentWindow != null)
            {
                // Detaching lets the closed window stop holding this control through its Closed
                // event.
                _parentWindow.Closed -= new EventHandler(parentWindow_Closed);
            }

            _timeWindowClose = DateTime.Now;

            // The span is wall-clock local time; for example, created at 10:00:00 and closed at
            // 10:05:30 reports 5 minutes 30 seconds.
            AxcessCommonWindowBase.PublishAnalytics(this, _timeWindowClose - _timeWindowCreated);
        }

        #region IAnalyticsSupportedView Members

        /// <summary>
        /// Get name of view for analytics.
        /// </summary>
        /// <returns></returns>
        public virtual string GetViewID()
        {
            return this.GetType().FullName;
        }

        /// <summary>
        /// Get Single value setting for analytics.
        /// </summary>
        /// <returns></returns>
        public virtual string GetSingleValueSettingForAnalytics()
        {
            return null;
        }

        /// <summary>
        /// Get Multiple values setting for analytics.
        /// </summary>
        /// <returns></returns>
        public virtual Dictionary<string, string> GetMultiValueSettingsForAnalytics()
        {
            return null;
        }

        /// <summary>
        /// Dialog result
        /// </summary>
        public bool? DialogResult
        {
            get
            {
                return _parentWindow == null ? (bool?) null : _parentWindow.DialogResult;
            }
        }

        /// <summary>
        /// Title property that configures the title of the parentWindow.
        /// </summary>
        public virtual string Title
        {
            get
            {
                return _parentWindow == null ? null : _parentWindow.Title;
            }

            set
            {
                if (_parentWindow == null)
                {
                    // Without a host window yet, the value is kept and applied in the Loaded
                    // handler; the getter still returns null until then.
                    _titleToSetAtLoad = value;
                }
                else
                {
                    _parentWindow.Title = value;
                }
            }
        }

        #endregion IAnalyticsSupportedView Members
    }
}
