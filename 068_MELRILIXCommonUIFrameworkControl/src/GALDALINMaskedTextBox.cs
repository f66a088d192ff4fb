using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// GALDALIN masked text box
    /// </summary>
    public class GALDALINMaskedTextBox : TextBox, IDisposable
    {
        /// <summary>
        /// Empty until the first coercion under a mask, which records the blank mask display used
        /// later to detect unchanged text.
        /// </summary>
        private string m_InitialValue;
        
        static GALDALINMaskedTextBox()
        {
            // Coercing to convert the text into Mask
            FrameworkPropertyMetadata metadata = new FrameworkPropertyMetadata();
            // Every Text assignment, from bindings and from RefreshText alike, passes through
            // ForceText.
            metadata.CoerceValueCallback = new CoerceValueCallback(ForceText);
            TextProperty.OverrideMetadata(typeof(GALDALINMaskedTextBox), metadata);
        }

        /// <summary>
        /// Gets and sets the DefaultValue
        /// </summary>
        public string DefaultValue
        {
            // When the masked display still equals the first recorded display, this value is shown
            // in its place.
            get { return (string)GetValue(DefaultValueProperty); }
            set { SetValue(DefaultValueProperty, value); }
        }

        /// <summary>
        /// Gets and sets the Prompt character
        /// </summary>
        public Char PromptCharacter
        {
            get { return (Char)GetValue(PromptCharacterProperty); }
            set { SetValue(PromptCharacterProperty, value); }
        }

        /// <summary>
        /// Converts the mask and text to a display string.
        /// </summary>
        public MaskedTextProvider MaskProvider
        {
            // A new provider is built on every read, so changes to one instance never reach the
            // control unless passed to RefreshText.
            get
            {
                // Null when no mask is set; callers that dereference the result without a check
                // will throw.
                MaskedTextProvider provider = null;
                if (Mask != null)
                {
                    provider = new MaskedTextProvider(Mask);
                    provider.Set(Text);
                }

                return provider;
            }
        }

        /// <summary>
        /// Gets and sets a mask.
        /// </summary>
        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        /// <summary>
        /// Delegate for the validation call back.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="text">The text to be validated</param>
        /// <returns></returns>
        public delegate bool ValidateCallBack(object sender,string text);

        /// <summary>
        /// Function to be called to validate the individual text input.
        /// </summary>
        public ValidateCallBack ValidateTextCallBack;

        /// <summary>
        /// DependencyProperty for the PromptCharacter
        /// </summary>
        public static readonly DependencyProperty PromptCharacterProperty =
            DependencyProperty.Register("PromptCharacter", typeof(Char), typeof(GALDALINNumericTextBox), new FrameworkPropertyMetadata(' ', OnPromptCharacterChanged));

        /// <summary>
        /// Dependency Property for the DefaultValue
        /// </summary>
        public static readonly DependencyProperty DefaultValueProperty =
            DependencyProperty.Register("DefaultValue",typeof(string),typeof(GALDALINMaskedTextBox),new UIPropertyMetadata(null,null));

        /// <summary>
        /// DependencyProperty for the Mask
        /// </summary>
        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register("Mask", typeof(string), typeof(GALDALINMaskedTextBox), new UIPropertyMetadata(null, MaskChanged));

        /// <summary>
        /// Called when mask changes to update the display.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Event argument</param>
        private static void MaskChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            GALDALINMaskedTextBox box = (GALDALINMaskedTextBox)sender;
            // Shows the current text under the new mask and moves the caret to the start.
            box.RefreshText(box.MaskProvider, 0);
        }

        /// <summary>
        /// Call back for when prompt char changes.
        /// </summary>
        /// <param name="d">A dependency object.</param>
        /// <param name="e">Event args.</param>
        private static void OnPromptCharacterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINMaskedTextBox box = (GALDALINMaskedTextBox)d;
            if (box != null && box.MaskProvider != null)
            {
                // This sets the char on a fresh, discarded provider; the change reaches the
                // display because RefreshText reads PromptCharacter.
                box.MaskProvider.PromptChar = Convert.ToChar(e.NewValue);
                box.RefreshText(box.MaskProvider, 0);
            }
        }
         
        /// <summary>
        /// Forces the text to be a mask
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="value">The object to be converted.</param>
        /// <returns>Masked text</returns>
        private static object ForceText(DependencyObject sender, object value)
        {
            GALDALINMaskedTextBox maskedEditBox = (GALDALINMaskedTextBox)sender;

            if (maskedEditBox.Mask != null)
            {
                // Built directly from Mask rather than via MaskProvider, which would itself read
                // Text while it is being coerced.
                MaskedTextProvider provider = new MaskedTextProvider(maskedEditBox.Mask);
                provider.PromptChar = maskedEditBox.PromptCharacter;
                provider.IncludePrompt = false;

                // Null text becomes an empty mask display.
                if (value == null)
                {
                    provider.Set(string.Empty);
                }
                // if the mask starts with a . we're assuming we don't want 
                // the . to be part of the input, so we strip it and let users
                // type as they normally would (while we add the hidden .)
                else if (maskedEditBox.Mask.StartsWith(".", StringComparison.Ordinal) && ((string)value != string.Empty))
                {
                    // Drops the first character of the incoming value, assuming it is the leading
                    // dot.
                    provider.Set(((string)value).Substring(1));
                }
                else
                {
                    provider.Set((string)value);
                }

                string displayValue = string.Empty;

                displayValue = provider.ToDisplayString();
                // The first coerced display is taken as the blank state; later text matching it is
                // treated as untouched.
                if (maskedEditBox.m_InitialValue == string.Empty)
                {
                    maskedEditBox.m_InitialValue = displayValue;
                }
                if (displayValue == maskedEditBox.m_InitialValue && maskedEditBox.DefaultValue != null)
                {
                    displayValue = maskedEditBox.DefaultValue;
                }
                return displayValue;
            }

            // Without a mask the text is stored as given.
            return value;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GALDALINMaskedTextBox()
        {
            m_InitialValue = string.Empty;
        }

        /// <summary>
        /// Do nothing on can execute of commands all the time.
        /// </summary>
        /// <param name="sender">The sender of the command object.</param>
        /// <param name="e">A command event arguments</param>
        private static void CancelCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Refuses the routed command and stops its routing.
            e.CanExecute = false;
            e.Handled = true;
        }
        
        /// <summary>
        /// OnPreview TextInput Event
        /// </summary>
        /// <param name="e">TextComposition Event Args.</param>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            bool retVal = true;
            if (ValidateTextCallBack != null)
            {
                // A false result discards the typed text entirely.
                retVal = ValidateTextCallBack(this, e.Text as string);
            }
            if (retVal)
            {
                int nextCharPosition = SelectionStart;
                MaskedTextProvider provider = MaskProvider;
                if (provider == null)
                {
                    base.OnPreviewTextInput(e);
                    return;
                }

                // At or past the end of the text no character is placed, but the event is still
                // consumed.
                if (nextCharPosition < Text.Length)
                {
                    nextCharPosition = GetNextCharacterPosition(nextCharPosition);
                    // With Insert toggled, characters overwrite; otherwise they shift existing
                    // input to the right.
                    if (Keyboard.IsKeyToggled(Key.Insert))
                    {
                        if (provider.Replace(e.Text, nextCharPosition))
                        {
                            nextCharPosition++;
                        }
                    }
                    else
                    {
                        if (provider.InsertAt(e.Text, nextCharPosition))
                        {
                            nextCharPosition++;
                        }
                    }

                    // Skips literal characters so the caret lands on the next editable slot.
                    nextCharPosition = GetNextCharacterPosition(nextCharPosition);
                }

                RefreshText(provider, nextCharPosition);
                // Handled stops the base TextBox from also inserting the character.
                e.Handled = true;
                base.OnPreviewTextInput(e);
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// OnPreviewKeyDown Event
        /// </summary>
        /// <param name="e">Key Event Args</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // The base handler runs first, and each case below acts on the caret as it is
            // afterwards.
            base.OnPreviewKeyDown(e);

            MaskedTextProvider provider = MaskProvider;
            int nextCharPosition = SelectionStart;
            if (provider == null)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.D1:
                case Key.D2:
                case Key.D3:
                case Key.D4:
                case Key.D5:
                case Key.D6:
                case Key.D7:
                case Key.D8:
                case Key.D9:
                case Key.D0:
                case Key.NumPad1:
                case Key.NumPad2:
                case Key.NumPad3:
                case Key.NumPad4:
                case Key.NumPad5:
                case Key.NumPad6:
                case Key.NumPad7:
                case Key.NumPad8:
                case Key.NumPad9:
                case Key.NumPad0:
                case Key.Decimal:
                case Key.OemMinus:
                case Key.OemPeriod:
                case Key.Subtract:
                    // Typing over a selection is handled here: the selection is cleared and the
                    // typed character is then inserted by OnPreviewTextInput.
                    if (nextCharPosition < Text.Length)
                    {
                        int selectionEnd;
                        if (this.SelectedText != string.Empty)
                        {
                            // Inclusive end index; a selection of length 3 at 2 gives 4.
                            selectionEnd = this.SelectionStart + this.SelectionLength - 1;
                            if (provider.RemoveAt(this.SelectionStart, selectionEnd))
                            {
                                RefreshText(provider, this.SelectionStart);
                            }
                        }
                    }

                    break;
                case Key.Delete:
                    if (nextCharPosition < Text.Length)
                    {
                        // Without a selection, the character at the caret is removed.
                        int selectionEnd;
                        if (this.SelectedText != string.Empty)
                        {
                            selectionEnd = this.SelectionStart + this.SelectionLength - 1;
                        }
                        else
                        {
                            selectionEnd = nextCharPosition;
                        }

                        // Removal starts at the caret, not at SelectionStart.
                        if (provider.RemoveAt(nextCharPosition, selectionEnd))
                        {
                            RefreshText(provider, nextCharPosition);
                        }

                        e.Handled = true;
                    }

                    break;
                case Key.Space:
                    // With ResetOnSpace set in RefreshText, a space can clear a position.
                    if (provider.InsertAt(" ", nextCharPosition))
                    {
                        RefreshText(provider, nextCharPosition);
                    }

                    e.Handled = true;
                    break;
                case Key.Back:
                    if (nextCharPosition > 0 || this.SelectedText != string.Empty)
                    {
                        int selectionEnd;
                        if (this.SelectedText != string.Empty)
                        {
                            nextCharPosition = this.SelectionStart + 1;
                            selectionEnd = this.SelectionStart + this.SelectionLength;
                        }
                        else
                        {
                            selectionEnd = nextCharPosition;
                        }

                        // Removes the character before the caret, or the selected range.
                        if (provider.RemoveAt(nextCharPosition - 1, selectionEnd - 1))
                        {
                            nextCharPosition--;
                            RefreshText(provider, nextCharPosition);
                        }

                        e.Handled = true;
                    }

                    // Backspace is always consumed, even at position 0, so the base TextBox never
                    // deletes.
                    e.Handled = true;
                    break;
            }
        }
        
        /// <summary>
        /// Refreshes the display
        /// </summary>
        /// <param name="provider">The masked text that has to be provided the display characters proeprty.</param>
        /// <param name="position">The caret position that has to be set.</param>
        private void RefreshText(MaskedTextProvider provider, int position)
        {
            if (provider != null)
            {
                // Display settings are applied at every refresh because each provider is new.
                provider.PromptChar = PromptCharacter;
                provider.IncludePrompt = false;
                provider.ResetOnSpace = true;

                // Setting Text triggers ForceText, which may swap in DefaultValue.
                Text = provider.ToDisplayString();
            }

            // Placing the caret after setting Text keeps the reset of Text from moving it
            // elsewhere.
            SelectionStart = position;
        }

        /// <summary>
        /// Returns the next valid caret position
        /// </summary>
        /// <param name="startPosition">The caret position from which we have to find the valid next position</param>
        /// <returns>The next position of the caret</returns>
        private int GetNextCharacterPosition(int startPosition)
        {
            // Searches forward for an editable position; -1 means none is left, so the caret stays
            // where it is.
            int nextPosition = MaskProvider.FindEditPositionFrom(startPosition, true);
            if (nextPosition == -1)
                return startPosition;
            else
                return nextPosition;
        }

        /// <summary>
        /// Dispose method to remove event handlers, command bindings and to prevent memory leaks.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose method to remove event handlers, resources, removing of bindings and to prevent memory leaks.
        /// </summary>
        /// <param name="disposing">Is control in the process of disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only managed WPF state is released; with no finalizer the false path does nothing.
            if (disposing)
            {
                CommandBindings.Clear();
                Resources.MergedDictionaries.Clear();
                Resources.Clear();
                Style = null;
            }
        }
    }
}
