/*
 * Declares a combo box and a combo box item for XAML styles and bindings to set and read. Each
 * carries an image and a location string as dependency properties, and the combo box also carries
 * display text. Neither class reads these values itself. The item can also be disposed, which
 * empties its command bindings and resources and removes its style.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Combo box that adds an image Source, DisplayContent text and a Location string on top of
    /// GALDALINComboBox; it adds no behavior beyond these properties.
    /// </summary>
    public class GALDALINDropDownImageComboBox : GALDALINComboBox
    {
        
        /// <summary>
        /// Registered with no metadata, so the default value is null until a style, binding or
        /// setter supplies one.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(GALDALINDropDownImageComboBox));

        public ImageSource Source
        {
            get { return this.GetValue(SourceProperty) as ImageSource; }
            set { this.SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty DisplayContentProperty =
            DependencyProperty.Register("DisplayContent", typeof(string), typeof(GALDALINDropDownImageComboBox));

        public string DisplayContent
        {
            // The as-cast returns null when the value is unset rather than throwing.
            get { return this.GetValue(DisplayContentProperty) as string; }
            set { this.SetValue(DisplayContentProperty, value); }
        }

        public static readonly DependencyProperty LocationProperty =
            DependencyProperty.Register("Location", typeof(string), typeof(GALDALINDropDownImageComboBox));

        public string Location
        {
            get { return this.GetValue(LocationProperty) as string; }
            set { this.SetValue(LocationProperty, value); }
        }

        public GALDALINDropDownImageComboBox()
            : base()
        {
        }
    }

    public class GALDALINDropDownImageComboBoxItem : ComboBoxItem, IDisposable
    {
        /// <summary>
        /// Registered with the item as owner, so it is a separate property from the combo box's
        /// Source; setting one does not change the other.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(GALDALINDropDownImageComboBoxItem));

        public static readonly DependencyProperty LocationProperty =
            DependencyProperty.Register("Location", typeof(string), typeof(GALDALINDropDownImageComboBoxItem));

        #region | Public Properties

        public ImageSource Source
        {
            get { return this.GetValue(SourceProperty) as ImageSource; }
            set { this.SetValue(SourceProperty, value); }
        }

        public string Location
        {
            get { return this.GetValue(LocationProperty) as string; }
            set { this.SetValue(LocationProperty, value); }
        }
        #endregion

        #region | Dispose


        /// <summary>
        /// Runs the managed cleanup and then tells the runtime not to finalize this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does nothing when disposing is false; a second call just clears collections that are
        /// already empty.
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
