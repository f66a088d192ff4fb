using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Text box of the framework: refuses the characters in InvalidCharacters and, by TextBoxType, anything
    /// but a number; can select all its text on a click; shows MaskText while empty; validates through
    /// ValidateCallBack as GALDALINComboBox does.
    /// </summary>
    public class GALDALINTextBox : TextBox, IDisposable
    {
        public static readonly DependencyProperty MaskTextProperty = DependencyProperty.Register("MaskText", typeof(string), typeof(GALDALINTextBox), new FrameworkPropertyMetadata(null, OnMaskTextChanged));

        /// <summary>The style shown while the text fails validation (set by the lookup that holds this box).</summary>
        public static readonly DependencyProperty ValidateErrorStyleProperty = DependencyProperty.Register("ValidateErrorStyle", typeof(Style), typeof(GALDALINTextBox));

        public Style ValidateErrorStyle
        {
            get { return (Style)GetValue(ValidateErrorStyleProperty); }
            set { SetValue(ValidateErrorStyleProperty, value); }
        }

        public ValidateCallBack ValidateCallBack;

        public GALDALINTextBox()
        {
            PreviewTextInput += GALDALINTextBox_PreviewTextInput;
            PreviewMouseLeftButtonDown += GALDALINTextBox_PreviewMouseLeftButtonDown;
            LostFocus += GALDALINTextBox_LostFocus;
        }

        /// <summary>Characters the user may not type.</summary>
        public string InvalidCharacters { get; set; }

        /// <summary>Whether a click that gives the box focus selects all its text.</summary>
        public bool IsSelectOnClick { get; set; }

        /// <summary>Kind of input the box takes (text, number, currency or rate).</summary>
        public TextBoxTypes TextBoxType { get; set; }

        /// <summary>Placeholder shown as the text while the box is empty.</summary>
        public string MaskText
        {
            get { return (string)GetValue(MaskTextProperty); }
            set { SetValue(MaskTextProperty, value); }
        }

        /// <summary>Validates the text through ValidateCallBack (valid when there is none) and marks the error state.</summary>
        public bool Validate()
        {
            bool isValid = ValidateCallBack == null || ValidateCallBack(Text);
            ValidationHelper.SetHasError(this, !isValid);
            return isValid;
        }

        /// <summary>Whether the text may be typed into a box of this kind with these invalid characters.</summary>
        public static bool IsInputAllowed(string input, string currentText, TextBoxTypes textBoxType, string invalidCharacters)
        {
            foreach (char c in input)
            {
                if (!string.IsNullOrEmpty(invalidCharacters) && invalidCharacters.IndexOf(c) >= 0)
                    return false;
                if (textBoxType == TextBoxTypes.Text || char.IsDigit(c))
                    continue;
                if (c == '.' && textBoxType != TextBoxTypes.Number && (currentText == null || currentText.IndexOf('.') < 0))
                    continue;
                return false;
            }
            return true;
        }

        public void Dispose()
        {
            PreviewTextInput -= GALDALINTextBox_PreviewTextInput;
            PreviewMouseLeftButtonDown -= GALDALINTextBox_PreviewMouseLeftButtonDown;
            LostFocus -= GALDALINTextBox_LostFocus;
            ValidateCallBack = null;
        }

        private static void OnMaskTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINTextBox textBox = (GALDALINTextBox)d;
            if (string.IsNullOrEmpty(textBox.Text) && e.NewValue != null)
                textBox.Text = (string)e.NewValue;
        }

        private void GALDALINTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!IsInputAllowed(e.Text, Text, TextBoxType, InvalidCharacters))
                e.Handled = true;
        }

        private void GALDALINTextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsSelectOnClick && !IsKeyboardFocusWithin)
            {
                Focus();
                SelectAll();
                e.Handled = true;
            }
        }

        private void GALDALINTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(Text) && MaskText != null)
                Text = MaskText;
        }
    }
}
