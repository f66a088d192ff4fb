using System;
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// GALDALINRadioButton
    /// </summary>
    [Localizability(LocalizationCategory.RadioButton)]
    public class GALDALINRadioButton : RadioButton, IDisposable
    {
        /// <summary>
        /// Static Constructor
        /// </summary>
        static GALDALINRadioButton() 
        {
            // Without this the base RadioButton template would apply.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINRadioButton), new FrameworkPropertyMetadata(typeof(GALDALINRadioButton)));
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public GALDALINRadioButton()
        {
        }

        /// <summary>
        /// Focus Event Hnadler
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Only calls the base, so focus handling matches RadioButton.
            base.OnGotFocus(e);
        }

        #region IDisposable

        /// <summary>
        /// Release the resources held by the control
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs only on an explicit Dispose.
            if (disposing)
            {
                this.CommandBindings.Clear();
                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
                this.Style = null;

            }
        }
        #endregion IDisposable
    }
}
