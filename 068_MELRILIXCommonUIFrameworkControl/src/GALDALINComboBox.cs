using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls
{
    [Localizability(LocalizationCategory.ComboBox)]
    public class GALDALINComboBox : AxcessCommonComboBox, IDisposable
    {
        public static readonly DependencyProperty MaxLengthProperty;
        private TextBox _editableTextBox;
        /// <summary>
        /// CallBack Method.
        /// </summary>
        public ValidateCallBack ValidateCallBack;

        static GALDALINComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINComboBox), new FrameworkPropertyMetadata(typeof(GALDALINComboBox)));
            // Registered with no metadata, so MaxLength defaults to 0, which the code below treats
            // as no limit.
            MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(Int32), typeof(GALDALINComboBox));
        }

        /// <summary>
        /// GALDALINCombo Constructor.
        /// </summary>
        public GALDALINComboBox()
        {

        }

        /// <summary>
        /// Validate contents of the controls.
        /// </summary>
        /// <returns>bool: Returns true or false for success or failure.</returns>
        public bool Validate()
        {
            bool isValid;
            if (ValidateCallBack != null)
            {

                // The callback receives the current text.
                isValid = ValidateCallBack(Text);

            }
            else
            {
                isValid = true;
            }
            // Marks the control's error state to match the result, so a missing callback also
            // clears any earlier error.
            ValidationHelper.SetHasError(this, !isValid);
            return isValid;
        }

        /// <summary>
        /// Gets or sets max length Proeprty of the entered text box.
        /// </summary>
        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        /// <summary>
        /// Gets the Text Box View object.
        /// </summary>
        public TextBox EditableTextBox
        {
            get { return _editableTextBox; }
        }

        /// <summary>
        /// Keey Up Event Handler.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Reapplies the limit on each key release in case the inner text box was replaced;
            // values of 0 or less leave its own limit untouched.
            if (e.OriginalSource is TextBox && MaxLength > 0)
            {
                ((TextBox)e.OriginalSource).MaxLength = MaxLength;
            }

            base.OnKeyUp(e);
        }

        /// <summary>
        /// On Appply Template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // PART_EditableTextBox exists only in editable templates, so _editableTextBox can stay
            // null for a read-only combo.
            if (Template.FindName("PART_EditableTextBox", this) != null)
            {
                _editableTextBox = Template.FindName("PART_EditableTextBox", this) as TextBox;
            }

            if (_editableTextBox != null&&MaxLength>0)
            {
                _editableTextBox.MaxLength = MaxLength;
            }
            // Focus moves to the inner text box so typing reaches it when the combo itself held
            // focus while the template was applied.
            if (!IsDropDownOpen && _editableTextBox != null && this.IsFocused)
            {
                _editableTextBox.Focus();
            }
        }

        /// <summary>
        /// Gets or Sets property to enable or disable delete key.
        /// </summary>
        public bool EnableDeleteKey { get; set; }

        /// <summary>
        /// On PreviewKeyDown event.
        /// </summary>
        /// <param name="e"><see cref="System.Windows.Input.KeyEventArgs"/></param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                // Tab with the list open only closes it; returning early skips base handling, so
                // focus stays on the combo for that key press.
                if (IsDropDownOpen)
                {
                    IsDropDownOpen = false;
                    return;
                }
            }
            // Delete clears both the selection and the text, but only when enabled and the list is
            // closed, so Delete still edits text while the list is open.
            if ((e.Key == Key.Delete) && (EnableDeleteKey && !IsDropDownOpen))
            {
                SelectedIndex = -1;
                Text = string.Empty;

            }
            base.OnPreviewKeyDown(e);
        }


        /// <summary>Disposes Resources</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_editableTextBox != null)
                {
                    _editableTextBox = null;
                }
                Items.Clear();
                this.Style = null;
                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
            }

        }
    }
}
