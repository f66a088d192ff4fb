using System.Windows;
using System.Windows.Controls;
using DevComponents.WpfRibbon;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class AxcessCommonButtonDropDown : ButtonDropDown
    {
        /// <summary>
        ///     This is the method that responds to the MouseButtonEvent event.
        /// </summary>
        protected override void OnClick()
        {
            // The base click handling runs before the event is published. An exception during
            // publishing that is not swallowed would surface after the click has already been
            // processed.
            base.OnClick();
            PublishAnalytics();
        }

        protected virtual void PublishAnalytics()
        {
            // The Header is the title fallback, with underscores stripped.
            Analytics.PublishAnalytics<ButtonDropDown>(this, this.Header, true);
        }
    }
}
