namespace MELRILIX.CommonUIFramework.Controls
{
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;
    using Melrilix.Galdalin.ResourceLibrary;
    using System;

    /// <summary>
    /// GALDALIN File Selection TextBox
    /// </summary>
    public partial class GALDALINFileSelectionTextBox : System.Windows.Controls.UserControl, IDisposable
    {
        /// <summary>
        /// Defines the On File Path Selected Event 
        /// </summary>
        public static readonly RoutedEvent FilePathSelectedEvent = EventManager.RegisterRoutedEvent("OnFilePathSelectedEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GALDALINFileSelectionTextBox));

        /// <summary>
        /// Identifies the dependency property used as the underlying storage for the <see cref="DisableFilePathTextBox" /> property.
        /// </summary>
        public static readonly DependencyProperty DisableFilePathTextBoxProperty = DependencyProperty.Register(
            "DisableFilePathTextBox",
            typeof(bool),
            typeof(GALDALINFileSelectionTextBox),
            new FrameworkPropertyMetadata(
                false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                OnDisableFilePathTextBoxChanged));

        /// <summary>
        /// Handles the OnFilePathSelectedEvent event of the <see cref="GALDALINFileSelectionTextBox" /> control.
        /// </summary>
        public event RoutedEventHandler OnFilePathSelectedEvent
        {
            // The routed event bubbles, so parent elements can handle it without subscribing to
            // this control directly.
            add { this.AddHandler(FilePathSelectedEvent, value); }
            remove { this.RemoveHandler(FilePathSelectedEvent, value); }
        }

        /// <summary>
        /// Sets the keyboard focus to the button control and selects its content.
        /// </summary>
        public void Focus()
        {
            // This hides UIElement.Focus and sends focus to the browse button instead of the
            // control itself.
            this.BrowseButton.Focus();
        }

        /// <summary>
        /// File extension
        /// </summary>
        private string filter = string.Empty;

        /// <summary>
        /// File path
        /// </summary>
        private string initialDirectory = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINFileSelectionTextBox" /> class.
        /// </summary>
        public GALDALINFileSelectionTextBox()
        {
            this.InitializeComponent();
            // Every key press in the path box is handled and sends focus to the browse button, so
            // the path cannot be typed and is set only through the dialog or the FilePath
            // property.
            this.txtFilePath.PreviewKeyDown += new KeyEventHandler(this.txtFilePath_PreviewKeyDown);
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the txtFilePath control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs" /> instance containing the event data.</param>
        private void txtFilePath_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            this.btnBrowse.Focus();
            e.Handled = true;
        }

        /// <summary>
        /// Handles the GotFocus event of the GALDALINFileSelectionTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data</param>
        private static void GALDALINFileSelectionTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // The direct cast throws on a sender of any other type before the null check runs.
            GALDALINFileSelectionTextBox txtFileSelect = (GALDALINFileSelectionTextBox)sender;
            if (txtFileSelect != null)
            {
                txtFileSelect.BrowseButton.Focus();
            }
        }

        /// <summary>
        /// Browses the file.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TODO: Review suppression.")]
        private void On_Browse(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
            // RestoreDirectory sets the process current directory back to its previous value after
            // the dialog closes.
            fileDialog.RestoreDirectory = true;
            // Empty values keep the dialog defaults; a null value is not equal to the empty string
            // and is passed through.
            if (this.initialDirectory != string.Empty)
            {
                fileDialog.InitialDirectory = this.initialDirectory;
            }

            if (this.filter != string.Empty)
            {
                fileDialog.Filter = this.filter;
            }

            // The dialog result is not checked; the file name is read instead, and it stays empty
            // when the user cancels with no preset name.
            fileDialog.ShowDialog();
            if (fileDialog.FileName != string.Empty)
            {
                this.txtFilePath.Text = fileDialog.FileName;
                // The event is raised only after a file was picked and the text box was updated,
                // so handlers can read FilePath.
                this.RaiseEvent(new RoutedEventArgs(GALDALINFileSelectionTextBox.FilePathSelectedEvent, this));
            }
        }

        /// <summary>
        /// Gets or sets the browse button.
        /// </summary>
        /// <value>The browse button.</value>
        public System.Windows.Controls.Button BrowseButton
        {
            get { return this.btnBrowse; }
            // Replacing the button does not move the Click handler or put the new button in the
            // layout grid.
            set { this.btnBrowse = value; }
        }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>The file path.</value>
        public string FilePath
        {
            get { return this.txtFilePath.Text; }
            set { this.txtFilePath.Text = value; }
        }

        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        /// <value>The filter.</value>
        public string Filter
        {
            get { return this.filter; }
            set { this.filter = value; }
        }

        /// <summary>
        /// Gets or sets the initial directory.
        /// </summary>
        /// <value>The initial directory.</value>
        public string InitialDirectory
        {
            get { return this.initialDirectory; }
            set { this.initialDirectory = value; }
        }

        /// <summary>
        /// If File Path Textbox is disabled 
        /// </summary>
        public bool DisableFilePathTextBox
        {
            get { return (bool)this.GetValue(GALDALINFileSelectionTextBox.DisableFilePathTextBoxProperty); }
            set { this.SetValue(GALDALINFileSelectionTextBox.DisableFilePathTextBoxProperty, value); }
        }

        /// <summary>
        /// Handles the OnDisableFilePathTextBoxChanged event of the <see cref="GALDALINFileSelectionTextBox" /> control.
        /// </summary>
        /// <param name="d">The <see cref="System.Windows.DependencyObject" /> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnDisableFilePathTextBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINFileSelectionTextBox fileSelectTxtBox = (GALDALINFileSelectionTextBox)d;
            if (fileSelectTxtBox != null)
            {
                // The new value is negated before it reaches IsEnabled, so true disables the text
                // box and false enables it.
                fileSelectTxtBox.EnableDisableFilePathTextBox(!(bool)e.NewValue);
            }
        }

        /// <summary>
        /// Enables the disable file path text box.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        private void EnableDisableFilePathTextBox(bool value)
        {
            this.txtFilePath.IsEnabled = value;
        }

        #region IDisposable Members
        /// <summary>
        /// Cleans up any resources used by the File Selection TextBox
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The grid reference is set to null after its children are removed, so later calls
                // skip this step.
                if (this.grdmain != null)
                {
                    this.grdmain.Children.RemoveRange(0, this.grdmain.Children.Count);
                    this.grdmain = null;
                }

                this.CommandBindings.Clear();
                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
                this.Style = null;
            }
        }
        #endregion
    }
}
