/*
 * Exposes image and command strings as dependency properties for templates and bindings, and
 * releases command bindings, resources and style when disposed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Radio button counterpart of GALDALINImageCheckBox, with the same Source, CommandName and
    /// CommandDescription properties and the same disposal.
    /// </summary>
    public class GALDALINImageRadioButton : RadioButton, IDisposable
    {
        /// <summary>
        /// Owned by this radio button type, so these values are independent of the check box
        /// properties with the same names; all three default to null.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(GALDALINImageRadioButton));

        public static readonly DependencyProperty CommandNameProperty =
            DependencyProperty.Register("CommandName", typeof(string), typeof(GALDALINImageRadioButton));

        public static readonly DependencyProperty CommandDescriptionProperty =
            DependencyProperty.Register("CommandDescription", typeof(string), typeof(GALDALINImageRadioButton));
        #region | Public Properties

        public ImageSource Source
        {
            // Yields null while no image has been set.
            get { return this.GetValue(SourceProperty) as ImageSource; }
            set { this.SetValue(SourceProperty, value); }
        }

        public string CommandName
        {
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
        /// The overridable cleanup goes through Dispose(bool), and finalization is suppressed after
        /// it runs.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path releases anything; a repeat call clears collections that are
            // already empty.
            if (disposing)
            {
                this.CommandBindings.Clear();

                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
                // Removes the local Style so its setters stop applying to the button.
                this.Style = null;
            }
        }

        #endregion

    }
}
