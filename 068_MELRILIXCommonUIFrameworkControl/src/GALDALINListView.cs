/*
 * Offers a ListView subclass categorized for list-box localization whose default style is keyed by
 * its own type; disposing it detaches command bindings, resources and style.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    [Localizability(LocalizationCategory.ListBox)]
    public class GALDALINListView : ListView, IDisposable
    {
        static GALDALINListView()
        {
            // The theme style for GALDALINListView replaces the ListView default.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINListView), new FrameworkPropertyMetadata(typeof(GALDALINListView)));
        }

        #region Constructors

        /// <summary>
        ///    for Maintain OOB
        /// </summary>
        public GALDALINListView()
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
            // A false argument skips all cleanup; setting Style to null removes the explicitly set
            // style, and the theme default style then applies.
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
