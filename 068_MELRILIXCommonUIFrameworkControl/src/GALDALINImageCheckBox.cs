/*
 * Check box that stores an image and two command strings as dependency properties for templates
 * and bindings, and on disposal empties its command bindings and resources and drops its style.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class GALDALINImageCheckBox : CheckBox, IDisposable
    {
        /// <summary>
        /// Registered without metadata, so each of these three properties defaults to null.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(GALDALINImageCheckBox));

        public static readonly DependencyProperty CommandNameProperty =
            DependencyProperty.Register("CommandName", typeof(string), typeof(GALDALINImageCheckBox));

        public static readonly DependencyProperty CommandDescriptionProperty =
            DependencyProperty.Register("CommandDescription", typeof(string), typeof(GALDALINImageCheckBox));
        #region | Public Properties

        public ImageSource Source
        {
            get { return this.GetValue(SourceProperty) as ImageSource; }
            set { this.SetValue(SourceProperty, value); }
        }

        public string CommandName
        {
            // Returns null when the value is unset, since the as-cast yields null for a missing
            // string.
            get { return this.GetValue(CommandNameProperty) as string; }
            set { this.SetValue(CommandNameProperty, value); }
        }

        public string CommandDescription
        {
            get { return this.GetValue(CommandDescriptionProperty) as string; }
            set { this.SetValue(CommandDescriptionProperty, value); }
        }


        #endregion

        #region | Dispose


        /// <summary>
        /// Calls the cleanup overload with true, then suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Merged dictionaries are cleared before the resource dictionary; with disposing false
        /// nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.CommandBindings.Clear();

                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
                this.Style = null;
            }
        }

        #endregion

    }
}
