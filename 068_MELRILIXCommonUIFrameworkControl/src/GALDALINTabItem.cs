using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Melrilix.Galdalin.ResourceLibrary;


namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Tab whose header can be renamed in place: a template text box replaces the header presenter,
    /// and a name used by another tab in the same TabControl is refused.
    /// </summary>
    [Localizability(LocalizationCategory.Text)]
    public class GALDALINTabItem : TabItem, IDisposable
    {
        #region Private

        protected GALDALINTextBox _textBox;

        protected ContentPresenter _presenter;

        /// <summary>
        /// One command for all instances; registered once per class binding in the static
        /// constructor.
        /// </summary>
        private static RoutedCommand _renameTabCommand;

        #endregion Private

        #region Public

        #region Constructor

        static GALDALINTabItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINTabItem), new FrameworkPropertyMetadata(typeof(GALDALINTabItem)));
            // Default length of 15 characters; the callback passes changes on to the edit box.
            MaxLengthProperty = DependencyProperty.Register("MaxLength",
                                                typeof(int),
                                                typeof(GALDALINTabItem),
                                                new FrameworkPropertyMetadata(15, new PropertyChangedCallback(OnMaxLengthChanged)));

            InplaceErrorMessageProperty = DependencyProperty.Register("InplaceErrorMessage", typeof(string), typeof(GALDALINTabItem), new FrameworkPropertyMetadata(string.Empty));
            ShowInplaceErrorProperty = DependencyProperty.Register("ShowInplaceError", typeof(bool), typeof(GALDALINTabItem));
            InitializeCommands();
        }

        #endregion Constructor

        #region Routed Event

        /// <summary>
        /// Raised after a successful rename, bubbling up to parents.
        /// </summary>
        public static readonly RoutedEvent RenameTab = EventManager.RegisterRoutedEvent("OnRename",
                                                       RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GALDALINTabItem));

        public event RoutedEventHandler OnFilePathSelectedEvent
        {
            add { AddHandler(RenameTab, value); }
            remove { RemoveHandler(RenameTab, value); }
        }
        #endregion Routed Event

        #region Properties

        /// <summary>
        /// Recreates the command if Dispose set it to null, which also adds one more class binding.
        /// </summary>
        public static RoutedCommand Rename
        {
            get
            {
                if (_renameTabCommand == null)
                {
                    InitializeCommands();
                }
                return GALDALINTabItem._renameTabCommand;
            }
        }

        public static readonly DependencyProperty MaxLengthProperty;

        /// <summary>
        /// True while the edit box is showing instead of the header.
        /// </summary>
        private bool _onRenameTextBox;

        public bool OnRenameTextBox
        {
            get { return _onRenameTextBox; }
            set { _onRenameTextBox = value; }
        }

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        public static readonly DependencyProperty InplaceErrorMessageProperty;

        public static readonly DependencyProperty ShowInplaceErrorProperty;

        public string InplaceErrorMessage
        {
            get { return (string)GetValue(InplaceErrorMessageProperty); }
            set { SetValue(InplaceErrorMessageProperty, value); }
        }

        public bool ShowInplaceError
        {
            get { return (bool)GetValue(ShowInplaceErrorProperty); }
            set { SetValue(ShowInplaceErrorProperty, value); }
        }

        #endregion Properties

        #endregion Public

        #region Private

        private static void InitializeCommands()
        {
            _renameTabCommand = new RoutedCommand("RenameTabCommand", typeof(GALDALINTabItem));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINTabItem), new CommandBinding(GALDALINTabItem._renameTabCommand, new ExecutedRoutedEventHandler(OnRenameTabCommand)));
        }

        private static void OnMaxLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Forces the template so the edit box exists before its length is set.
            var uc = (GALDALINTabItem)d;
            uc.ApplyTemplate();
            // Convert.ToInt16 throws OverflowException above 32767.
            uc._textBox.MaxLength = Convert.ToInt16(e.NewValue);
        }

        private static void OnRenameTabCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var c = sender as GALDALINTabItem;
            if (c != null)
                c.OnRenameTab();
        }

        protected virtual void OnRenameTab()
        {
            // Shows and selects the current text so typing replaces it, and hides the header
            // presenter.
            _textBox.Visibility = System.Windows.Visibility.Visible;
            _textBox.Focus();
            _textBox.SelectAll();
            _presenter.Visibility = System.Windows.Visibility.Collapsed;
            _onRenameTextBox = true;
        }

        #endregion Private

        #region Overridden Functions

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _presenter = GetTemplateChild("ContentSite") as ContentPresenter;
            _textBox = GetTemplateChild("PART_TextBox") as GALDALINTextBox;
            if (_textBox != null)
            {
                // Characters the edit box refuses in a tab name.
                _textBox.InvalidCharacters = "^%\\'\"[]";
                _textBox.PreviewLostKeyboardFocus += new KeyboardFocusChangedEventHandler(_textBox_PreviewLostKeyboardFocus);
                _textBox.KeyDown += new KeyEventHandler(_textBox_KeyDown);
                _textBox.MaxLength = MaxLength;
            }
        }        

        #endregion Overridden Functions

        private void _textBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // A context menu of exactly three items keeps the edit open, so its commands can act
            // on the text; any other menu is closed and the rename is committed.
            if (e.NewFocus is System.Windows.Controls.ContextMenu)
            {
                var result = e.NewFocus as System.Windows.Controls.ContextMenu;

                if (result != null && result.Items != null)
                {
                    if (result.Items.Count == 3)
                        return;

                    result.IsOpen = false;
                }
            }

            // A rejected name keeps focus in the box, so the user must change it before leaving.
            if (!OnRenamed())
            {
                e.Handled = true;
                return;
            }
            _textBox.Visibility = System.Windows.Visibility.Hidden;
            _presenter.Visibility = System.Windows.Visibility.Visible;
        }

        private void _textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!OnRenamed())
            {
                e.Handled = true;
                return;
            }
            _textBox.Visibility = System.Windows.Visibility.Hidden;
            _presenter.Visibility = System.Windows.Visibility.Visible;
        }

        private void _textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits without moving focus; a duplicate leaves the box open with the error
            // shown.
            if (e.Key == Key.Return || e.Key == Key.Return)
            {
                OnRenamed();
            }
        }

        /// <summary>
        /// Returns false only for a duplicate; true also when the tab has no parent, and then
        /// nothing is applied.
        /// </summary>
        private bool OnRenamed()
        {
            ShowInplaceError = false;

            if (this.Parent != null)
            {
                // Parent is assumed to be a TabControl; another parent type throws here.
                foreach (TabItem firstTab in (this.Parent as TabControl).Items)
                {
                    if (!System.Object.ReferenceEquals(firstTab, this))
                    {
                        // Compared ignoring case, so "Sales" and "sales" clash; only string
                        // headers are compared.
                        if (string.Equals(firstTab.Header as string, _textBox.Text, StringComparison.OrdinalIgnoreCase))
                        {
                            ShowInplaceError = true;
                            InplaceErrorMessage = Melrilix.Galdalin.ResourceLibrary.CommonMessages.GaldalinCustom275;
                            _textBox.SelectAll();
                            _textBox.Focus();
                            return false;
                        }
                    }
                }

                // Blank or whitespace-only input keeps the old header and puts it back in the box.
                if (_textBox.Text.Trim() != string.Empty)
                {
                    this.Header = _textBox.Text;
                }
                else
                {
                    _textBox.Text = this.Header as string;
                }
                _textBox.Visibility = System.Windows.Visibility.Hidden;
                _presenter.Visibility = System.Windows.Visibility.Visible;
                _onRenameTextBox = false;
                // The rename event is raised even when the header is unchanged.
                this.OnRenameTabItem();
            }
            return true;
        }

        public void SetTextBoxEnable()
        {
            // to allow you to call from the cs as well as being activated from the CTS
            if (_textBox != null)
            {
                _textBox.SelectAll();
                _textBox.Focus();


                _textBox.Visibility = System.Windows.Visibility.Visible;
                _presenter.Visibility = System.Windows.Visibility.Collapsed;
                _onRenameTextBox = true;
            }
        }

        protected virtual void OnRenameTabItem()
        {
            this.RaiseEvent(new RoutedEventArgs(GALDALINTabItem.RenameTab, this));
        }

        #region IDisposable

        /// <summary>
        /// Release the resources held by the control
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Disposing the edit box and nulling the shared command affect every tab, since the
            // command is static.
            if (_textBox != null)
            {
                _textBox.Dispose();
                _textBox = null;
            }
            _renameTabCommand = null;
            if (_presenter != null)
            {
                _presenter.Content = null;
            }
            this.CommandBindings.Clear();
            this.Resources.MergedDictionaries.Clear();
            this.Resources.Clear();
            this.Style = null;
        }
        #endregion IDisposable
    }
}
