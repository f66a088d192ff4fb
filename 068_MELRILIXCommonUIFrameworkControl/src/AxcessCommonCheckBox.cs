/*
 * A CheckBox that reports each check and uncheck to the shared analytics publisher, with its
 * Content as the fallback title, but only once the control has raised Loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class AxcessCommonCheckBox : CheckBox
    {
        /// <summary>
        /// State changes made before Loaded, such as an initial IsChecked from XAML or a binding,
        /// are not published while this is still false.
        /// </summary>
        private bool _isLoaded;
        public AxcessCommonCheckBox()
        {
            this.Loaded += (a, c) =>
            {
                _isLoaded = true;
            };
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            PublishAnalytics();
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            PublishAnalytics();
        }

        protected virtual void PublishAnalytics()
        {
            if (_isLoaded)
                Analytics.PublishAnalytics<CheckBox>(this, this.Content);
        }
    }
}
