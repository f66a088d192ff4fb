/*
 * Adds a TextBlock subclass tagged for text localization whose default style is keyed by its own
 * type and whose Dispose releases command bindings, resources and style.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// GALDALINTextBlock
    /// </summary>
    [Localizability(LocalizationCategory.Text)]
    public class GALDALINTextBlock : TextBlock, IDisposable
    {
        /// <summary>
        /// GALDALINTextBlockk
        /// </summary>
        static GALDALINTextBlock()
        {
            // Style lookup now targets GALDALINTextBlock rather than TextBlock.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINTextBlock), new FrameworkPropertyMetadata(typeof(GALDALINTextBlock)));
        }

        public GALDALINTextBlock()
        {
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
            // Cleanup happens only when disposing is true, which the public Dispose passes.
            // TextBlock is not a Control, but CommandBindings, Resources and Style come from
            // UIElement and FrameworkElement, so they are available here.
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
