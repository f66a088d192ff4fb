/*
 * Provides an Expander subclass, styled by a theme keyed on its own type and excluded from
 * localization, whose Dispose clears command bindings, resources and the style.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    [Localizability(LocalizationCategory.None)]
    public class GALDALINExpander : Expander, IDisposable
    {
        static GALDALINExpander()
        {
            // Redirects default-style lookup to a style keyed by GALDALINExpander.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINExpander), new FrameworkPropertyMetadata(typeof(GALDALINExpander)));
        }

        #region Constructors

        /// <summary>
        ///    for Maintain OOB
        /// </summary>
        public GALDALINExpander()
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
        }

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Clears whatever the disposing flag holds; merged dictionaries go before the
            // dictionary's own entries, and setting Style to null drops the applied style.
            this.CommandBindings.Clear();
            this.Resources.MergedDictionaries.Clear();
            this.Resources.Clear();
            this.Style = null;
        }
        #endregion IDisposable
    }
}
