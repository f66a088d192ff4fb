using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// A text box with spell checking on, and a list of suggestions for the misspelling at the caret
    /// (ShowSuggestions) shown under the caret; picking one (Enter or double click) corrects the word.
    /// </summary>
    public class SpellCheckTextBox : TextBox, IDisposable
    {
        /// <summary>The suggestions for the misspelling at the caret ("lstSuggestion").</summary>
        public readonly ListBox suggestionList = new ListBox { Name = "lstSuggestion" };

        private readonly Popup suggestionPopup;

        public SpellCheckTextBox()
        {
            SpellCheck.SetIsEnabled(this, true);
            suggestionPopup = new Popup
            {
                Child = suggestionList,
                PlacementTarget = this,
                Placement = PlacementMode.Bottom,
                StaysOpen = false
            };
            suggestionList.MouseDoubleClick += delegate { ApplySuggestion(); };
            suggestionList.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.Key == Key.Enter)
                {
                    ApplySuggestion();
                    e.Handled = true;
                }
                else if (e.Key == Key.Escape)
                {
                    HideSuggestions();
                    e.Handled = true;
                }
            };
        }

        public bool AreSuggestionsVisible
        {
            get { return suggestionPopup.IsOpen; }
        }

        /// <summary>Shows the suggestions for the misspelled word at the caret (nothing when it is spelled right).</summary>
        public void ShowSuggestions()
        {
            suggestionList.Items.Clear();
            SpellingError error = GetSpellingError(CaretIndex);
            if (error != null)
            {
                foreach (string suggestion in error.Suggestions)
                {
                    suggestionList.Items.Add(suggestion);
                }
            }
            suggestionPopup.PlacementRectangle = GetRectFromCharacterIndex(CaretIndex);
            suggestionPopup.IsOpen = suggestionList.Items.Count > 0;
        }

        public void Dispose()
        {
            HideSuggestions();
            suggestionPopup.Child = null;
        }

        private void ApplySuggestion()
        {
            string suggestion = suggestionList.SelectedItem as string;
            SpellingError error = GetSpellingError(CaretIndex);
            if (error != null && suggestion != null)
            {
                error.Correct(suggestion);
            }
            HideSuggestions();
            Focus();
        }

        private void HideSuggestions()
        {
            suggestionPopup.IsOpen = false;
        }
    }
}
