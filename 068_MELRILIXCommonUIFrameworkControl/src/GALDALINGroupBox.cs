/*
 * Supplies a GroupBox subclass, excluded from localization, that draws its look from a style keyed
 * by its own type and can be disposed to release its command bindings, resources and style.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    [Localizability(LocalizationCategory.None)]
    public class GALDALINGroupBox : GroupBox, IDisposable
    {
        static GALDALINGroupBox()
        {
            // Makes the theme style keyed by GALDALINGroupBox, not the one for GroupBox, the
            // default.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINGroupBox), new FrameworkPropertyMetadata(typeof(GALDALINGroupBox)));
        }

        #region Constructors

        /// <summary>
        ///    for Maintain OOB
        /// </summary>
        public GALDALINGroupBox()
        {
        }
        #endregion Constructors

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
            // Only the public Dispose passes true; with false nothing is cleared, and the style
            // and resources stay in place.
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
