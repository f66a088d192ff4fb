/*
 * Keeps a combo editor's template TextBlock and writes text into it through SetText, doing nothing
 * when no block was given.
 */
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    public class TextBlockHelper
    {
        private GALDALINMultiColumnComboEditor _multiComboEditor;
        private TextBlock _textBlock;

        public TextBlockHelper(GALDALINMultiColumnComboEditor multiComboEditor, TextBlock textBlock)
        {
            _multiComboEditor = multiComboEditor;
            _textBlock = textBlock;
        }

        internal void SetText(string text)
        {
            if (_textBlock != null)
            {
                _textBlock.Text = text;
            }
        }
    }
}
