using System;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using Melrilix.Galdalin.ResourceLibrary;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    /// <summary>
    /// Class that is used to manage prompt styles and prompt texts in hte GALDALINMultiColumnComboEditor control.
    /// </summary>
    public class PromptManager
    {
        private const string GREY_BRUSH_HASHCODE = "#FFB9B9B9";
        private const string BLACK_BRUSH_HASHCODE = "#FF000000";
        private const string FONT_STYLE_ITALIC = "Italic";
        private const string FONT_STYLE_NORMAL = "Normal";

        private MultiSelectDropdown _dropdown;
        /// <summary>
        /// Brushes and font styles are built once per manager and shared by every style change.
        /// </summary>
        private Brush _greyBrush = (Brush)new BrushConverter().ConvertFromString(GREY_BRUSH_HASHCODE);
        private Brush _blackBrush = (Brush)new BrushConverter().ConvertFromString(BLACK_BRUSH_HASHCODE);
        private FontStyle _italicFontStyle = (FontStyle)new FontStyleConverter().ConvertFromString(CommonMessages.ItalicStyle);
        private FontStyle _normalFontStyle = (FontStyle)new FontStyleConverter().ConvertFromString(CommonMessages.NormalStyle);

        public enum PromptStyleEnum
        {
            ItalicStyle = 0,
            NormalStyle = 1
        }

        public PromptManager(MultiSelectDropdown dropdown)
        {
            this._dropdown = dropdown;
        }

        /// <summary>
        /// This API would alter the style of the GALDALINMultiColumnComboEditor control based on user requirements
        /// </summary>
        /// <param name="styleEnum"></param>
        private void ChangeStyleAndText(PromptStyleEnum styleEnum, TextBox textBox)
        {
            // The italic style shows the prompt in grey; any other style restores normal black
            // text.
            if (styleEnum.Equals(PromptStyleEnum.ItalicStyle))
            {
                textBox.FontStyle = this._italicFontStyle;
                textBox.Foreground = this._greyBrush;
            }
            else
            {
                textBox.FontStyle = this._normalFontStyle;
                textBox.Foreground = this._blackBrush;
            }
        }

        /// <summary>
        /// This API would help set the prompt text, setting prompt styles accordingly if prompt text is applicable.
        /// </summary>
        public void SetPromptText()
        {
            // With no prompt text configured nothing happens. Otherwise any existing text is
            // replaced by the prompt.
            if (!string.IsNullOrEmpty(this._dropdown.PromptText))
            {
                this._dropdown.InternalTextBox.Text = this._dropdown.PromptText;
                ChangeStyleAndText(PromptStyleEnum.ItalicStyle, this._dropdown.InternalTextBox);
            }
        }

        /// <summary>
        /// This API would make GALDALINMultiColumnComboEditor switch on prompt text, by identifiying  
        /// if the text is not present in the control
        /// </summary>
        public void ClearPromptText()
        {
            // Does nothing at all if either the prompt or the text is null.
            if (this._dropdown.PromptText == null || this._dropdown.InternalTextBox.Text == null)
                return;

            // Clears when the text equals the prompt, ignoring case and surrounding spaces, or
            // when the text is blank. With the prompt "Select items", both " select ITEMS " and "
            // " are cleared and set back to normal style, while "Select" is kept. Typed text that
            // equals the prompt is cleared the same way.
            if (this._dropdown.InternalTextBox.Text.Trim().ToUpperInvariant().Equals(this._dropdown.PromptText.Trim().ToUpperInvariant())
                || (!this._dropdown.InternalTextBox.Text.Trim().ToUpperInvariant().Equals(this._dropdown.PromptText.Trim().ToUpperInvariant())
                && string.IsNullOrEmpty(this._dropdown.InternalTextBox.Text.Trim())))
            {
                ChangeStyleAndText(PromptStyleEnum.NormalStyle, this._dropdown.InternalTextBox);
                this._dropdown.InternalTextBox.Text = string.Empty;
            }
        }
    }
}
