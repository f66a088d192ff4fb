using System.Windows;
using System.Windows.Controls.Primitives;
using MELRILIX.CommonUIFramework.Controls.Buttons;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class GALDALINCrossButton : AxcessCommonButtonBase
    {
        /// <summary>
        /// Initializes the <see cref="GALDALINCrossButton"/> class.
        /// </summary>
        static GALDALINCrossButton()
        {

            // Points the default style key at this type, so the theme style keyed by
            // GALDALINCrossButton is used instead of the base class style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINCrossButton), new FrameworkPropertyMetadata(typeof(GALDALINCrossButton)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINCrossButton"/> class.
        /// </summary>
        public GALDALINCrossButton()
        {
            this.Loaded += GALDALINCrossButton_Loaded;
        }

        /// <summary>
        /// Handles the Loaded event of the GALDALINCrossButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void GALDALINCrossButton_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on every Loaded, replacing any Style set in between. If the resource is
            // missing or is not a Style, the cast yields null and the local Style is cleared.
            Style = System.Windows.Application.Current.Resources["GALDALINCrossButtonStyle"] as Style;
        }
    }
}
