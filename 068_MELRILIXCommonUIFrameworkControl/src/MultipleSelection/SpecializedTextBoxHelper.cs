/*
 * Connects a TextBox to the combo editor. The constructor binds the editor's FilterText two-way to
 * the box's Text, so typing updates FilterText, which TimerHandler watches, and setting FilterText
 * updates the box. The remaining methods set, read and focus the box, and do nothing or return
 * null when no box was given.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    public class SpecializedTextBoxHelper
    {
        private  GALDALINMultiColumnComboEditor _multiComboEditor;
        private TextBox _textBox;
        private string PROMPT_TEXT = "Enter";

        public SpecializedTextBoxHelper(GALDALINMultiColumnComboEditor multiComboEditor, TextBox textBox)
        {
            _multiComboEditor = multiComboEditor;
            _textBox = textBox;

            this.SetTextBoxBinding();
        }

        internal void SetText(string text)
        {
            if (_textBox != null)
            {
                _textBox.Text = text;
            }
        }

        internal string GetText()
        {
            if (_textBox != null)
            {
                return _textBox.Text;
            }
            return null;
        }

        internal void SetFocus()
        {
            if (_textBox != null)
            {
                // Focus is queued on the dispatcher at Input priority rather than taken
                // immediately, so it happens after the current call returns.
                _textBox.Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(() =>
                {
                    _textBox.Focus();
                    Keyboard.Focus(_textBox);
                }));
            }
        }

        internal void SetTextBoxBinding()
        {
            Binding filterTextPropertyToTextBoxBinding = new Binding();
            filterTextPropertyToTextBoxBinding.Source = _textBox;
            filterTextPropertyToTextBoxBinding.Path = new PropertyPath("Text");
            filterTextPropertyToTextBoxBinding.Mode = BindingMode.TwoWay;

            // The editor's FilterText is the binding target and TextBox.Text is the source. Each
            // change to the box's text reaches FilterText as it happens, not only when the box
            // loses focus.
            _multiComboEditor.SetBinding(GALDALINMultiColumnComboEditor.FilterTextProperty, filterTextPropertyToTextBoxBinding);
        }
    }
}
