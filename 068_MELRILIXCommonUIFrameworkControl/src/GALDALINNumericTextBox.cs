/*
 * Restricts a masked text box to numeric entry and converts its text to a double Value. A mask of
 * "C" placeholders is built from NumberType, NumberLength and Precision using the culture's
 * symbols and separators, and that same step fixes which special characters typing may use.
 * Keystrokes pass through ValidateText, which accepts digits and admits each special character at
 * most once, with the negative sign allowed only at the start. On losing focus SetValueAndText
 * strips decoration, parses and range-checks the text, then commits it, reverts to the last
 * accepted text, or shows DefaultValue with the mask removed. Gaining focus swaps DefaultValue
 * back out and restores the remembered mask.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class GALDALINNumericTextBox : GALDALINMaskedTextBox
    {
        #region Dependency Properties

        /// <summary>
        /// Chooses which mask layout and which culture symbols apply; a change rebuilds the mask
        /// only when no Mask is set yet.
        /// </summary>
        public NumberTypes NumberType
        {
            get { return (NumberTypes)GetValue(NumberTypeProperty); }
            set { SetValue(NumberTypeProperty, value); }
        }

        /// <summary>
        /// Inclusive lower bound checked when text is committed; defaults to double.MinValue, so no
        /// lower limit applies unless it is set.
        /// </summary>
        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// Inclusive upper bound checked on commit; defaults to double.MaxValue.
        /// </summary>
        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// Number from the last committed text; 0 also marks the empty state in which DefaultValue
        /// is displayed.
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Count of "C" placeholders after the decimal separator, default 2; the Number type has no
        /// fractional part and does not use it.
        /// </summary>
        public int Precision
        {
            get { return (int)GetValue(PrecisionProperty); }
            set { SetValue(PrecisionProperty, value); }
        }

        /// <summary>
        /// Count of "C" placeholders before the decimal separator, default 5.
        /// </summary>
        public int NumberLength
        {
            get { return (int)GetValue(NumberLengthProperty); }
            set { SetValue(NumberLengthProperty, value); }
        }

        /// <summary>
        /// Extra characters allowed on top of the type's own special characters; any that repeat
        /// those are dropped.
        /// </summary>
        public string AllowableCharacters
        {
            get { return (string)GetValue(AllowableCharactersProperty); }
            set { SetValue(AllowableCharactersProperty, value); }
        }

        /// <summary>
        /// Text shown in place of the number when the field is empty or zero; it is applied with no
        /// mask in place.
        /// </summary>
        public string DefaultValue
        {
            get { return (string)GetValue(DefaultValueProperty); }
            set { SetValue(DefaultValueProperty, value); }
        }

        public static readonly DependencyProperty NumberTypeProperty =
            DependencyProperty.Register("NumberType", typeof(NumberTypes), typeof(GALDALINNumericTextBox),
            new FrameworkPropertyMetadata(OnNumberTypeChanged));

        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(double), typeof(GALDALINNumericTextBox),
            new FrameworkPropertyMetadata(double.MinValue));

        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(double), typeof(GALDALINNumericTextBox),
            new FrameworkPropertyMetadata(double.MaxValue));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(GALDALINNumericTextBox),
            new FrameworkPropertyMetadata(0.0, OnValueChanged));

        public static readonly DependencyProperty PrecisionProperty =
            DependencyProperty.Register("Precision", typeof(int), typeof(GALDALINNumericTextBox),
            new FrameworkPropertyMetadata(2, OnPrecisionChanged));

        public static readonly DependencyProperty NumberLengthProperty =
            DependencyProperty.Register("NumberLength", typeof(int), typeof(GALDALINNumericTextBox),
            new FrameworkPropertyMetadata(5, OnNumberLengthChanged));

        public static readonly DependencyProperty DefaultValueProperty =
            DependencyProperty.Register("DefaultValue", typeof(string), typeof(GALDALINNumericTextBox),
            new FrameworkPropertyMetadata(string.Empty, OnDefaultValueChanged));

        public static readonly DependencyProperty AllowableCharactersProperty =
            DependencyProperty.Register("AllowableCharacters", typeof(string), typeof(GALDALINNumericTextBox));

        #endregion Dependency Properties

        #region fields

        /// <summary>
        /// Last number accepted by SetValueAndText, restored when new text fails to parse or is out
        /// of range.
        /// </summary>
        private double previousValue;
        /// <summary>
        /// Displayed text at the last accepted commit; restored on revert and when focus returns.
        /// </summary>
        private string previousText = string.Empty;
        /// <summary>
        /// Last non-empty mask, kept so it can be reapplied after DefaultValue was shown unmasked.
        /// </summary>
        private string previousMask = string.Empty;
        /// <summary>
        /// Culture number format cached by GetNumberFormatInfo; CharacterOccurs and
        /// GetDecimalSeparator read this field directly, so it must be filled first, which
        /// GetCustomMask does.
        /// </summary>
        private NumberFormatInfo numberFormatInfo = null;

        // This will store the default characters which are allows
        // to be entered for each number type
        private string defaultSpecialCharacters = string.Empty;

        #endregion fields

        #region construction

        static GALDALINNumericTextBox()
        {
            // Registered with handledEventsToo set to true, so the default text is swapped out
            // even when another handler has already marked GotFocus as handled.
            EventManager.RegisterClassHandler(typeof(GALDALINNumericTextBox), GALDALINNumericTextBox.GotFocusEvent, new RoutedEventHandler(OnFocus), true);
        }

        public GALDALINNumericTextBox()
        {
            // Hands ValidateText to the base control as its input check.
            ValidateTextCallBack = new ValidateCallBack(ValidateText);
            // With no mask yet, one is built from the current property values; this also fills
            // numberFormatInfo and defaultSpecialCharacters, which validation relies on.
            if (string.IsNullOrEmpty(Mask))
            {
                Mask = GetCustomMask();
                SetMaskToTextBox(Mask);
            }
        }

        #endregion construction

        #region events

        private static void OnNumberTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINNumericTextBox numericTextBox = d as GALDALINNumericTextBox;
            // A mask that is already set is left alone, so changing NumberType after that point
            // leaves the mask as it was.
            if (numericTextBox != null && e.NewValue != null && string.IsNullOrEmpty(numericTextBox.Mask))
            {
                numericTextBox.SetMaskToTextBox(numericTextBox.GetCustomMask());
            }
        }

        private static void OnDefaultValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINNumericTextBox numericTextBox = d as GALDALINNumericTextBox;
            if (numericTextBox != null && e.NewValue != null)
            {
                // A new DefaultValue is shown at once: the current mask is saved to previousMask
                // and removed.
                numericTextBox.ChangeDefaultValue(e.NewValue.ToString(), true);
            }
        }

        private static void OnPrecisionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINNumericTextBox numericTextBox = d as GALDALINNumericTextBox;
            // Skipped until MaskProvider exists; after that the mask is rebuilt for the new
            // fractional digit count and the current text is re-parsed against it.
            if (numericTextBox != null && numericTextBox.MaskProvider != null && e.NewValue != null)
            {
                numericTextBox.SetMaskToTextBox(numericTextBox.GetCustomMask());
                numericTextBox.SetValueAndText(numericTextBox.Text);
            }
        }

        private static void OnNumberLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINNumericTextBox numericTextBox = d as GALDALINNumericTextBox;
            // Same rebuild and re-parse as for Precision, here for the count of integer digits.
            if (numericTextBox != null && numericTextBox.MaskProvider != null && e.NewValue != null)
            {
                numericTextBox.SetMaskToTextBox(numericTextBox.GetCustomMask());
                numericTextBox.SetValueAndText(numericTextBox.Text);
            }
        }

        private static void OnAddCurrencyGroupSeparatorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINNumericTextBox numericTextBox = d as GALDALINNumericTextBox;
            if (numericTextBox != null && numericTextBox.MaskProvider != null && (bool)e.NewValue)
            {
                numericTextBox.SetMaskToTextBox(numericTextBox.AddGroupSeperatorsToMask(numericTextBox.Mask));
            }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINNumericTextBox numericTextBox = d as GALDALINNumericTextBox;
            // Only supplies a mask when none exists; this handler does not reformat the displayed
            // text from the new Value.
            if (string.IsNullOrEmpty(numericTextBox.Mask))
            {
                numericTextBox.SetMaskToTextBox(numericTextBox.GetCustomMask());
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Commits the typed text before the base focus handling runs.
            SetValueAndText(Text);
            base.OnLostFocus(e);
        }

        private static void OnFocus(object sender, RoutedEventArgs e)
        {
            GALDALINNumericTextBox numericTextBox = sender as GALDALINNumericTextBox;
            if (numericTextBox != null)
            {
                // Restores previousText and the saved mask, removing DefaultValue from the text
                // when Value is 0.
                numericTextBox.ChangeDefaultValue(string.Empty, false);
            }
        }

        private bool ValidateText(object sender, string text)
        {
            GALDALINNumericTextBox numericTextBox = sender as GALDALINNumericTextBox;
            if (numericTextBox != null)
            {
                // Only the first character of the inserted text is examined, and the caret index
                // is taken as the position where it lands.
                if (!string.IsNullOrEmpty(numericTextBox.Mask))
                {
                    int position = numericTextBox.CaretIndex;
                    // Digits always pass; any other character must be in the allowed set and not
                    // already present, and a negative sign is accepted only at position 0.
                    if (!Char.IsDigit(text, 0))
                    {
                        if (!IsSpecialCharacterAllowed(text[0], position))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // With no mask in place, the DefaultValue display is undone before the input
                    // is accepted.
                    numericTextBox.ChangeDefaultValue(string.Empty, false);
                }
            }
            return true;
        }

        #endregion events

        #region methods

        /// <summary>
        /// Validates whether the special character is present or not
        /// This is to ensure that the special characters only happens once
        /// </summary>
        /// <param name="character"></param>
        /// <returns></returns>
        private bool CharacterOccurs(string character)
        {
            int numberofDecimalSeparatorOccur = 0;
            int numberofPercentSymbolOccur = 0;
            int numberOfCurrencySymbolOccur = 0;
            int numberofMinussSymbolOccur = 0;
            string decimalSeparator = GetDecimalSeparator();

            // Each counter gets one for the candidate when Text already contains it, then one more
            // for each matching character in Text, so any count over 1 means the character would
            // repeat. Example: Text "1.5" with "." gives 1 + 1 = 2, so it is reported as
            // occurring; with Text "15" the count stays 0.
            if (Text.IndexOf(character, StringComparison.Ordinal) != -1)
            {
                if (character.Equals(numberFormatInfo.CurrencySymbol.ToString()))
                {
                    numberOfCurrencySymbolOccur += 1;
                }

                if (character.Equals(decimalSeparator))
                {
                    numberofDecimalSeparatorOccur += 1;
                }

                if (character.Equals(numberFormatInfo.PercentSymbol))
                {
                    numberofPercentSymbolOccur += 1;
                }

                if (character.Equals(numberFormatInfo.NegativeSign))
                {
                    numberofMinussSymbolOccur += 1;
                }
            }

            foreach (char ch in Text)
            {
                if (ch.ToString().Equals(numberFormatInfo.CurrencySymbol.ToString()))
                {
                    numberOfCurrencySymbolOccur += 1;
                }

                if (ch.ToString().Equals(decimalSeparator))
                {
                    numberofDecimalSeparatorOccur += 1;
                }

                if (ch.ToString().Equals(numberFormatInfo.PercentSymbol))
                {
                    numberofPercentSymbolOccur += 1;
                }

                if (ch.ToString().Equals(numberFormatInfo.NegativeSign))
                {
                    numberofMinussSymbolOccur += 1;
                }
            }

            // Each counter is compared on its own; a character matching none of the four symbols
            // keeps every count at 0 and returns false.
            if (numberOfCurrencySymbolOccur > 1 || numberofMinussSymbolOccur > 1 ||
                numberofPercentSymbolOccur > 1 || numberofDecimalSeparatorOccur > 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Changes the default value so that it doesn't occur when it's presenent in the text box
        /// </summary>
        /// <param name="defaultValue"></param>
        /// <param name="applyDefaultValue"></param>
        private void ChangeDefaultValue(string defaultValue, bool applyDefaultValue)
        {
            // Showing the default saves the mask, drops it and only then sets the text, so the
            // default is not forced through the mask.
            if (applyDefaultValue)
            {
                previousMask = Mask;
                SetMaskToTextBox(null);
                Text = defaultValue;
            }
            else
            {
                // Mask is cleared before the text is restored and put back afterwards, so
                // previousText and the stripped result are assigned with no mask in place.
                Mask = null;
                Text = previousText;
                // The default is removed only while no number is committed; when Value is non-zero
                // the restored text is left as it is.
                if (Value.Equals(0) && !string.IsNullOrEmpty(DefaultValue))
                {
                    Text = Text.Replace(DefaultValue, "");
                }
                Mask = previousMask;
            }
        }

        private string AddGroupSeperatorsToMask(string mask)
        {
            // Returns the mask as given; the only effect of this call is that numberFormatInfo is
            // cached.
            GetNumberFormatInfo();

            return mask;
        }

        /// <summary>
        /// Gets the mask based on the parameters from the control
        /// </summary>
        /// <returns></returns>
        private string GetCustomMask()
        {
            // Besides building the mask, the switch sets defaultSpecialCharacters, which later
            // limits the non-digits that may be typed.
            NumberFormatInfo numberFormatInfo = GetNumberFormatInfo();
            StringBuilder mask = new StringBuilder();
            if (numberFormatInfo != null)
            {
                switch (NumberType)
                {
                    // Example with NumberLength 5, Precision 2 and a culture using "$" and ".":
                    // the mask is "$CCCCC.CC" and the allowed specials are "$.".
                    case NumberTypes.Currency:
                        mask.Append(numberFormatInfo.CurrencySymbol);
                        mask.Append(AddNumberLength(true, "C", string.Empty));
                        mask.Append(numberFormatInfo.CurrencyDecimalSeparator);
                        mask.Append(AddNumberLength(false, string.Empty, "C"));
                        defaultSpecialCharacters = numberFormatInfo.CurrencySymbol;
                        defaultSpecialCharacters += numberFormatInfo.CurrencyDecimalSeparator;
                        break;
                    // Integer only: no separator or fractional placeholders, and only the negative
                    // sign is allowed.
                    case NumberTypes.Number:
                        mask.Append(AddNumberLength(true, "C", string.Empty));
                        defaultSpecialCharacters = numberFormatInfo.NegativeSign;
                        break;
                    // The percent symbol may be typed but is not placed in the mask.
                    case NumberTypes.Percentage:
                        mask.Append(AddNumberLength(true, "C", string.Empty));
                        mask.Append(numberFormatInfo.PercentDecimalSeparator);
                        mask.Append(AddNumberLength(false, string.Empty, "C"));
                        defaultSpecialCharacters = numberFormatInfo.PercentSymbol;
                        defaultSpecialCharacters += numberFormatInfo.NegativeSign;
                        defaultSpecialCharacters += numberFormatInfo.PercentDecimalSeparator;
                        break;
                    case NumberTypes.Rate:
                        mask.Append(AddNumberLength(true, "C", string.Empty));
                        mask.Append(numberFormatInfo.NumberDecimalSeparator);
                        mask.Append(AddNumberLength(false, string.Empty, "C"));
                        defaultSpecialCharacters = numberFormatInfo.NegativeSign;
                        defaultSpecialCharacters += numberFormatInfo.NumberDecimalSeparator;
                        break;
                    // Any other NumberType yields an empty mask and leaves
                    // defaultSpecialCharacters as it was.
                    default:
                        break;
                }
            }

            return AddGroupSeperatorsToMask(mask.ToString());
        }

        /// <summary>
        /// Adds the number length
        /// </summary>
        /// <param name="isNumber"></param>
        /// <param name="numberLiteral"></param>
        /// <param name="precisionLiteral"></param>
        /// <returns></returns>
        private string AddNumberLength(bool isNumber, string numberLiteral, string precisionLiteral)
        {
            // Repeats numberLiteral NumberLength times or precisionLiteral Precision times; a
            // count of zero or less gives an empty string.
            StringBuilder numberLength = new StringBuilder();
            if (isNumber)
            {
                for (int i = 0; i < NumberLength; i++)
                {
                    numberLength.Append(numberLiteral);
                }
            }
            else
            {
                for (int i = 0; i < Precision; i++)
                {
                    numberLength.Append(precisionLiteral);
                }
            }
            return numberLength.ToString();
        }

        /// <summary>
        /// Checks whether the number is within the range as specifed in the Min and Max values
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool IsValueWithinRange(string text)
        {
            // Parses with the current culture; text that fails to parse counts as out of range.
            double number;
            if (double.TryParse(text, out number))
            {
                if (number >= MinValue && number <= MaxValue)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks whether the number is within the range as specifed in the Min and Max values
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool IsValueWithinRange(double value)
        {
            // Both bounds are inclusive: with MinValue 0 and MaxValue 100, both 0 and 100 pass.
            if (value >= MinValue && value <= MaxValue)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the concoatanated string of all characters which need to be
        /// used for validation
        /// </summary>
        /// <returns></returns>
        private string GetAllowedSpecialCharacters()
        {
            // Example: Percentage defaults "%-." in a culture using those symbols, plus
            // AllowableCharacters ",%", give "%-.," followed by the prompt character, which is
            // always included.
            StringBuilder allowedCharacters = new StringBuilder();
            allowedCharacters.Append(defaultSpecialCharacters);

            if (AllowableCharacters != null)
            {
                foreach (char character in AllowableCharacters)
                {
                    if (defaultSpecialCharacters.IndexOf(character) == -1)
                    {
                        allowedCharacters.Append(character);
                    }
                }
            }

            if (allowedCharacters.ToString().IndexOf(PromptCharacter) == -1)
            {
                allowedCharacters.Append(PromptCharacter);
            }

            return allowedCharacters.ToString();
        }

        /// <summary>
        /// Validates whether the character entered is a valid special 
        /// character or not (this is in context of numbers)
        /// </summary>
        /// <param name="character"></param>
        /// <returns></returns>
        private bool IsSpecialCharacterAllowed(char character)
        {
            string allowedCharacters = GetAllowedSpecialCharacters();

            bool characterAllowed = true;
            // Characters outside the set are rejected first, then any that CharacterOccurs finds
            // already present.
            if (allowedCharacters != null && allowedCharacters.IndexOf(character) == -1)
            {
                characterAllowed = false;
            }
            else if (CharacterOccurs(character.ToString()))
            {
                characterAllowed = false;
            }

            return characterAllowed;
        }

        /// <summary>
        /// Validates whether a special character can occur in a particular position
        /// </summary>
        /// <param name="character"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        private bool IsSpecialCharacterAllowed(char character, int position)
        {
            bool isAllowed = true;
            if (IsSpecialCharacterAllowed(character))
            {
                NumberFormatInfo numberFormatInfo = GetNumberFormatInfo();
                // Even an allowed negative sign is refused unless the caret is at index 0.
                if (Convert.ToString(character).Equals(numberFormatInfo.NegativeSign.ToString()) && position != 0)
                {
                    isAllowed = false;
                }
            }
            else
            {
                isAllowed = false;
            }
            return isAllowed;
        }

        /// <summary>
        /// Gets the number format info
        /// </summary>
        /// <returns></returns>
        private NumberFormatInfo GetNumberFormatInfo()
        {
            // Resolved once per control from the thread's current culture and reused afterwards,
            // so this instance does not pick up later culture changes.
            if (numberFormatInfo == null)
            {
                if (System.Threading.Thread.CurrentThread.CurrentCulture != null)
                {
                    numberFormatInfo = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;
                }
                else
                {
                    numberFormatInfo = new NumberFormatInfo();
                }
            }
            return numberFormatInfo;
        }

        private string GetDecimalSeparator()
        {
            string decimalSeparator = string.Empty;
            // The Number type has no case of its own, so it falls to the default branch and uses
            // "." whatever the culture.
            switch (NumberType)
            {
                case NumberTypes.Currency:
                    decimalSeparator = numberFormatInfo.CurrencyDecimalSeparator;
                    break;
                case NumberTypes.Percentage:
                    decimalSeparator = numberFormatInfo.PercentDecimalSeparator;
                    break;
                case NumberTypes.Rate:
                    decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
                    break;
                default:
                    decimalSeparator = ".";
                    break;
            }
            return decimalSeparator;
        }

        /// <summary>
        /// Parses the text into the value, or restores the previous or default text
        /// </summary>
        /// <param name="text"></param>
        private double SetValueAndText(string text)
        {
            double number = 0.0;

            string decimalSeparator = GetDecimalSeparator();

            // Before parsing, prompt characters and every allowed special character except the
            // decimal separator and negative sign are removed; for Currency, "$12.50" becomes
            // "12.50".
            if (text != null)
            {
                text = text.Replace(PromptCharacter.ToString(), "");
                string specialCharacters = GetAllowedSpecialCharacters();
                NumberFormatInfo numberFormatInfo = GetNumberFormatInfo();
                foreach (char character in specialCharacters)
                {
                    if (!character.ToString().Equals(decimalSeparator) && !character.ToString().Equals(numberFormatInfo.NegativeSign))
                    {
                        text = text.Replace(character.ToString(), "");
                    }
                }
            }

            // An accepted value updates Value and stores the displayed, unstripped Text as the
            // revert target.
            if (double.TryParse(text, out number) && IsValueWithinRange(number))
            {
                Value = number;
                previousText = Text;
                previousValue = number;
                SetMaskToTextBox(AddGroupSeperatorsToMask(Mask));
            }
            else if (text.Equals(decimalSeparator) || string.IsNullOrEmpty(text))
            {
                // Empty input or a lone separator resets to 0 and shows DefaultValue with the mask
                // removed; the mask stays in previousMask for focus to restore.
                Value = 0.0;
                previousValue = 0.0;
                previousText = DefaultValue;
                SetMaskToTextBox(null);
                Text = DefaultValue;
            }
            else
            {
                // Anything else, such as a lone "-" or a number beyond MaxValue, reverts to the
                // last accepted text and value.
                Text = previousText;
                Value = previousValue;
            }
            // Returns what TryParse produced: 0 when parsing failed, or the parsed number even
            // when the range check rejected it.
            return number;
        }

        private void SetMaskToTextBox(string mask)
        {
            // A non-null mask is applied while Value is non-zero or no DefaultValue is set.
            // Otherwise it is only remembered in previousMask. For example, with Value 0 and
            // DefaultValue "N/A", Mask is left untouched.
            if (!Value.Equals(0) || string.IsNullOrEmpty(DefaultValue))
            {
                Mask = mask;
            }

            if (mask == null)
            {
                // A null mask always clears Mask, even when the condition above skipped the
                // assignment.
                Mask = null;
            }

            if (!string.IsNullOrEmpty(mask))
            {
                // Only non-empty masks are remembered, so clearing the mask never loses the one
                // that focus restores.
                previousMask = mask;
            }
        }

        #endregion methods
    }
}
