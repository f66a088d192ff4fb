/*
 * Extends Label with two dependency properties for an in-place error message and its visibility.
 * Whenever Target changes, it copies the label text into the automation name of the new target if
 * that target is a GALDALINComboBox or GALDALINTextBox. The style is looked up by this type, and
 * Dispose clears command bindings, resources and the style.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Styled Label that also names its target GALDALINComboBox or GALDALINTextBox for UI automation, taking
    /// the name from the label text.
    /// </summary>
    [Localizability(LocalizationCategory.Label)]
    public class GALDALINLabel : Label, IDisposable
    {
        static GALDALINLabel()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINLabel), new FrameworkPropertyMetadata(typeof(GALDALINLabel)));
            // Registered in the static constructor, so the readonly fields are set before any
            // instance exists; the message defaults to an empty string.
            LabelInplaceErrorMessageProperty = DependencyProperty.Register("LabelInplaceErrorMessage", typeof(string), typeof(GALDALINLabel), new FrameworkPropertyMetadata(string.Empty));
            // No default is given, so the flag starts as false.
            ShowLabelInplaceErrorProperty = DependencyProperty.Register("ShowLabelInplaceError", typeof(bool), typeof(GALDALINLabel));
        }

        #region Constructors

        /// <summary>
        ///    for Maintain OOB
        /// </summary>
        public GALDALINLabel()
        {
        }
        #endregion Constructors

        #region Properties

        public static readonly DependencyProperty LabelInplaceErrorMessageProperty;

        public string LabelInplaceErrorMessage
        {
            get { return (string)GetValue(LabelInplaceErrorMessageProperty); }
            set { SetValue(LabelInplaceErrorMessageProperty, value); }
        }

        public static readonly DependencyProperty ShowLabelInplaceErrorProperty;

        public bool ShowLabelInplaceError
        {
            get { return (bool)GetValue(ShowLabelInplaceErrorProperty); }
            set { SetValue(ShowLabelInplaceErrorProperty, value); }
        }

        #endregion Properties

        /// <summary>
        /// Handled OnPropertyChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // DependencyProperty.ToString yields the registered name, so this test matches Target
            // by name rather than by comparing with Label.TargetProperty.
            if (!string.IsNullOrEmpty(e.Property.ToString()))
            {
                if (e.Property.ToString().Equals("Target"))
                {
                    if (this.Content != null)
                    {
                        // Content is turned into text with ToString, so non-string content gives
                        // its type's string form.
                        string labelName = this.Content.ToString();
                        // Strips only the first underscore, the access-key marker: "_User name"
                        // becomes "User name", while "A_b_c" becomes "Ab_c".
                        if (labelName.IndexOf('_') >= 0)
                            labelName = labelName.Remove(labelName.IndexOf('_'), 1);
                        // Other target types and a null target get no name, and the previous
                        // target keeps the name it was given.
                        if (e.NewValue is GALDALINComboBox || e.NewValue is GALDALINTextBox)
                        {
                            AutomationProperties.SetName(e.NewValue as DependencyObject, labelName);
                        }
                    }
                }
            }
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
