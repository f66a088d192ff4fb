/*
 * Wraps ListBox in a subclass tagged for list-box localization, styled by a theme keyed on its own
 * type, with a Dispose that releases command bindings, resources and style.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    [Localizability(LocalizationCategory.ListBox)]
    public class GALDALINListBox : ListBox, IDisposable
    {
        static GALDALINListBox()
        {
            // Switches default-style lookup from ListBox to GALDALINListBox.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINListBox), new FrameworkPropertyMetadata(typeof(GALDALINListBox)));
        }

        #region Constructors

        /// <summary>
        ///    for Maintain OOB
        /// </summary>
        public GALDALINListBox()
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
            // Only an explicit Dispose call clears; emptying merged dictionaries and then local
            // entries leaves no resources on the control, so later lookups fall through to its
            // ancestors.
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
