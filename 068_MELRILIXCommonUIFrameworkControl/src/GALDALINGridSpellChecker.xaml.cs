using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Interaction logic for GALDALINGridSpellChecker.xaml
    /// </summary>
    public partial class GALDALINGridSpellChecker : AdornerControlBase
    {
        #region PROPERTIES

        /// <summary>
        /// property to store adorned cell text
        /// </summary>
        private string previousText; 
        private string _adornedCellText;

        /// <summary>
        /// property to store adorned cell text
        /// </summary>
        public string AdornedCellText
        {
            get
            {
                return this._adornedCellText;
            }
            set
            {
                this._adornedCellText = value;
                this.txtInput.Text = this._adornedCellText;
                // Setting the text from outside also sets the value that Cancel reverts to. Typing
                // changes only _adornedCellText.
                previousText = this._adornedCellText;
            }
        }

        /// <summary>
        /// The is save clicked.
        /// </summary>
        public bool isSaveClicked { get; set; }

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor
        /// </summary>
        public GALDALINGridSpellChecker()
        {
            this.InitializeComponent();

            this.btnSpellCheck.Click += this.btnSpellCheck_Click;
            this.btnSave.Click += this.btnSave_Click;
            this.btnCancel.Click += this.btnCancel_Click;
            this.txtInput.TextChanged += this.txtInput_TextChanged;

            FocusManager.SetFocusedElement(this, txtInput);
        }
        #endregion

        #region EVENTS
        /// <summary>
        /// Text changed occurs when the text is changed into the textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtInput_TextChanged(object sender, TextChangedEventArgs e)
        {
            this._adornedCellText = this.txtInput.Text;
            this.isTextChanged = true;
        }

        /// <summary>
        /// Reverts the changes done in the textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // After Save, Cancel only closes and keeps the edited text. Before Save it restores
            // the text given through AdornedCellText.
            if (!isSaveClicked)
            {
                this.txtInput.Text = previousText;
            }

            IsClosed = true;
        }

        /// <summary>
        /// It saves the changes done in the textbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            isSaveClicked = true;
            IsClosed = true;
        }

        /// <summary>
        /// Shows the suggestions según the text misspelled in the textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSpellCheck_Click(object sender, RoutedEventArgs e)
        {
            // The search runs forward from the caret, so repeated clicks move to later
            // misspellings. A result of -1 means none were found after the caret, and nothing
            // happens.
            int searchIndex = this.txtInput.CaretIndex;
            int nextmisspellCharIndex = this.txtInput.GetNextSpellingErrorCharacterIndex(searchIndex, LogicalDirection.Forward);

            if (nextmisspellCharIndex > -1)
            {
                this.txtInput.CaretIndex = nextmisspellCharIndex;
                this.txtInput.ShowSuggestions();

                if (this.txtInput.AreSuggestionsVisible)
                {
                    this.txtInput.suggestionList.Focus();
                    // Focus moves into the suggestion list with nothing selected, so no suggestion
                    // is applied until the user picks one.
                    this.txtInput.suggestionList.SelectedIndex = -1;
                }
            }
        }

        #endregion
    }
}
