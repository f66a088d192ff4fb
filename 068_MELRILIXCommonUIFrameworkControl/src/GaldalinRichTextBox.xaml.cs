using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Interaction logic for GALDALINRichTextBox.xaml
    /// </summary>
    [System.Windows.LocalizabilityAttribute(System.Windows.LocalizationCategory.Inherit)] 
    public partial class GALDALINRichTextBox : RichTextBox
    {
        /// <summary>
        /// Read by OnTextChanged to trim the document text down to this many characters.
        /// </summary>
        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; }
        }
        /// <summary>
        /// Gets or sets whether all text should be pasted to the text box, even when it is readonly 
        /// </summary>
        public bool PasteAll
        {
            get { return pasteAll; }
            set { pasteAll = value; }
        }
        private bool pasteAll;
        /// <summary>
        /// -1 means no limit; the length check only runs when this is 0 or more.
        /// </summary>
        private int maxLength = -1;

        /// <summary>
        /// Default Constructor calls InitializeComponent and Adds Command Binding Handlers for this instance of the object.
        /// </summary>
        public GALDALINRichTextBox()
        {
            InitializeComponent();
            // The same handlers are also registered at class level in the static constructor, so
            // instance and class bindings exist side by side.
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, OnPaste, CanPaste));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, OnCopy, CanCopy));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, OnCut, CanCut));
        }
        static GALDALINRichTextBox()
        {
            RegisterCommandHandlers();
        }

        /// <summary>
        /// Register Appropriate Class Command Send Handlers to the Framework.
        /// </summary>
        private static void RegisterCommandHandlers()
        {
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINRichTextBox), new CommandBinding(ApplicationCommands.Paste, OnPaste, CanPaste));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINRichTextBox), new CommandBinding(ApplicationCommands.Copy, OnCopy, CanCopy));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINRichTextBox), new CommandBinding(ApplicationCommands.Cut, OnCut, CanCut));
        }

        #region Command Binding Methods

#pragma warning disable 0169, 0414

        /// <summary>
        /// Method that executes on the Copy Command.  Currently does nothing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnCopy(object sender, ExecutedRoutedEventArgs e)
        {
        }
        /// <summary>
        /// Method that executes on the Cut Command.  Currently does nothing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnCut(object sender, ExecutedRoutedEventArgs e)
        {
        }
        /// <summary>
        /// Method that executes on the CanCopy Command.  Checks if this instance is read-only.  If so, Copy command is stopped.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CanCopy(object sender, CanExecuteRoutedEventArgs e)
        {
            // The cast assumes the command was routed to a GALDALINRichTextBox; any other sender
            // throws.
            GALDALINRichTextBox ctl = (GALDALINRichTextBox)sender;
            if (ctl.IsReadOnly == true)
            {
                // Marking it handled stops routing, so no other binding can re-enable the command
                // while the box is read-only. When the box is editable nothing is set here and the
                // decision is left to other handlers.
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
        }
        /// <summary>
        /// Method that executes on the CanCut Command.  Checks if this instance is read-only.  If so, Cut command is stopped.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CanCut(object sender, CanExecuteRoutedEventArgs e)
        {
            GALDALINRichTextBox ctl = (GALDALINRichTextBox)sender;
            if (ctl.IsReadOnly == true)
            {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
        }
        /// <summary>
        /// Method that executes on the CanPaste Command.  Checks if this instance is read-only.  If so, Paste command is stopped.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CanPaste(object sender, CanExecuteRoutedEventArgs e)
        {
            GALDALINRichTextBox ctl = (GALDALINRichTextBox)sender;
            if (ctl.IsReadOnly == true)
            {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
            e.CanExecute = true;
        }
        /// <summary>
        /// Method that executes on the Paste Command.  Checks if the pasteAll flag is true.  If so, the Clipboard is pasted directly.  If not, the Clipboard text property is extracted and pasted to this instance of the object.  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnPaste(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINRichTextBox ctl = (GALDALINRichTextBox)sender;
            // With PasteAll set, RichTextBox.Paste is used, so formatted content can come in too.
            if (ctl.pasteAll)
            {
                ctl.Paste();
            }
            else if (System.Windows.Clipboard.ContainsText())
            {
                ctl.Selection.Text = System.Windows.Clipboard.GetText();

            }
            e.Handled = true;
        }
        #endregion
        #region Behavior Methods
        /// <summary>
        /// Method checks if this instance has a MaxLength value greater than -1, if so, the text contents are truncated to the MaxLength value.  
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            
            // The base runs first so TextChanged listeners still see every edit, including the one
            // trimmed below.
            base.OnTextChanged(e);
            int contentlength = 0;
            if (Document != null)
            {
                TextRange tr = new TextRange(Document.ContentStart, Document.ContentEnd);
                if (!String.IsNullOrEmpty(tr.Text))
                {
                    // A TextRange over the whole document ends with a paragraph break; the 2
                    // subtracted is for that break. For example, "abc" in one paragraph reads as 5
                    // characters, which gives a length of 3.
                    contentlength = tr.Text.Length - 2;
                }
            }
            if (maxLength > -1)
            {
                if (contentlength > maxLength)
                {
                    if (!String.IsNullOrEmpty(this.Selection.Text))
                    {
                        // The overflow is cut from the end of the selected text. For example, with
                        // maxLength 10 and a length of 13, 3 characters are removed from that
                        // text.
                        Selection.Text = Selection.Text.Substring(0, Math.Max(0, Selection.Text.Length - (contentlength - maxLength)));
                    }
                    else
                    {
                        // With no selected text, the overflow count is given as a negative number;
                        // with maxLength 10 and a length of 13, the argument is -3, so 3
                        // characters before the caret are deleted.
                        Selection.End.DeleteTextInRun(maxLength - contentlength);
                    }
                }
            }
            
        }
        #endregion
    }
}
