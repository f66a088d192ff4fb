/*
 * A user control around a combo box, cmbkeyword, whose text must come either from the Source list
 * or from a keyword list shown as checkable items in a context menu on dpmKeyword. Picking a menu
 * keyword makes the combo editable, copies the keyword into Text and sets SelectedType to Keyword.
 * Picking a combo item copies it into Text and unchecks every keyword. When the control loses
 * keyboard focus, or dpmKeyword gets focus, ValidateData flags empty or unknown text, marks the
 * event handled and puts focus back in the combo's text box.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls
{
    public partial class GALDALINComboBoxWithKeyword : UserControl
    {
        #region Data Members

        /// <summary>
        /// Built lazily by AddKeywordsList; stays null until a non-empty keyword list is assigned,
        /// so UnCheckMenuItems does nothing before then.
        /// </summary>
        private ContextMenu contextMenu;

        /// <summary>
        /// A null assignment is ignored, so the previous list and menu stay. A non-null list
        /// rebuilds the menu only when it has items, so an empty list also leaves the old menu in
        /// place.
        /// </summary>
        public ObservableCollection<string> KeyWordsList
        {
            get { return _keyWordsList; }
            set
            {
                if (value != null)
                {
                    _keyWordsList = value;
                    AddKeywordsList();
                }
            }
        }

        /// <summary>
        /// Only menuitem_Click sets this, always to Keyword; no code here sets it back.
        /// </summary>
        public SelectedValueType SelectedType { get; set; }

        /// <summary>
        /// Registered without metadata, so Text defaults to null and reaches cmbkeyword only once,
        /// in the Loaded handler.
        /// </summary>
        private static readonly DependencyProperty TextPropertyKey =
            DependencyProperty.Register("Text", typeof(string), typeof(GALDALINComboBoxWithKeyword));

        public string Text
        {
            get { return (string)GetValue(TextPropertyKey); }
            set { SetValue(TextPropertyKey, value); }
        }

        private ObservableCollection<string> _keyWordsList;
        private ObservableCollection<string> _source;

        /// <summary>
        /// A null value is ignored. Otherwise the same collection becomes the combo's ItemsSource,
        /// and the validation checks test membership against it.
        /// </summary>
        public ObservableCollection<string> Source
        {
            get { return _source; }
            set
            {
                if (value != null)
                {
                    _source = value;
                    cmbkeyword.ItemsSource = value;
                }
            }
        }

        /// <summary>
        /// errormessage is attached to the combo when validation fails; noerrormessage is used by
        /// ClearErrors.
        /// </summary>
        private string errormessage = Melrilix.Galdalin.ResourceLibrary.CommonMessages.GaldalinCustom171;
        private string noerrormessage = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.Noerror;
        #region Constructor
        /// <summary>
        /// The handlers are wired after InitializeComponent, because cmbkeyword exists only once
        /// the XAML has loaded.
        /// </summary>
        public GALDALINComboBoxWithKeyword()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(GALDALINComboBoxWithKeyword_Loaded);
            cmbkeyword.SelectionChanged += new SelectionChangedEventHandler(cmbkeyword_SelectionChanged);
            this.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(GALDALINComboBoxWithKeyword_LostKeyboardFocus);
        }
        #endregion
        #endregion

        #region Methods

        /// <summary>
        /// Builds one MenuItem per keyword, with the keyword as Header and menuitem_Click as its
        /// handler. If dpmKeyword is null, the menu is built but attached nowhere.
        /// </summary>
        private void AddKeywordsList()
        {
            if (KeyWordsList != null && KeyWordsList.Count > 0)
            {
                contextMenu = new ContextMenu();

                for (int i = 0; i < KeyWordsList.Count; i++)
                {
                    MenuItem item = new MenuItem();
                    item.Header = KeyWordsList[i].ToString();
                    item.Click += new RoutedEventHandler(menuitem_Click);
                    contextMenu.Items.Add(item);
                }
                if (dpmKeyword != null)
                    dpmKeyword.ContextMenu = contextMenu;
            }
        }
        /// <summary>
        /// Checks only the item whose header equals the argument and unchecks the rest. For
        /// example, with keywords "A" and "B", passing "B" leaves only B checked, and passing ""
        /// unchecks both.
        /// </summary>
        void UnCheckMenuItems(string item)
        {
            if (contextMenu == null)
                return;
            foreach (MenuItem menuitem in contextMenu.Items)
            {
                if (menuitem.Header.ToString() != item)
                    menuitem.IsChecked = false;
                else
                    menuitem.IsChecked = true;
            }
        }

        /// <summary>
        /// Attaching the validator ClearValidate, which returns true, makes the combo validate
        /// without error and clears any earlier error.
        /// </summary>
        private void ClearErrors()
        {
            ValidationHelper.SetValidation(cmbkeyword, noerrormessage, ClearValidate);
            cmbkeyword.Validate();
        }
        /// <summary>
        /// Always returns false, so SetValidation with this callback always puts the combo into the
        /// error state with errormessage.
        /// </summary>
        private bool Validate(string strErrCode)
        {
            return false;
        }

        private bool ClearValidate(string strErrCode)
        {
            return true;
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// Copies Text into the combo once, at load; later changes to Text are not pushed back.
        /// </summary>
        void GALDALINComboBoxWithKeyword_Loaded(object sender, RoutedEventArgs e)
        {
            cmbkeyword.Text = Text;
        }
        void menuitem_Click(object sender, RoutedEventArgs e)
        {
            ClearErrors();
            MenuItem item = (MenuItem)sender;
            item.IsChecked = true;
            cmbkeyword.IsEditable = true;
            // The combo text is set first, and Text receives the same header string.
            Text = cmbkeyword.Text = item.Header.ToString();
            UnCheckMenuItems(item.Header.ToString());
            SelectedType = SelectedValueType.Keyword;
        }
        void cmbkeyword_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearErrors();
            // Falls back to the typed text when there is no selected item or it is not a string.
            Text = cmbkeyword.SelectedItem as string ?? cmbkeyword.Text;
            // A selection from Source is not a keyword, so every menu item is unchecked.
            UnCheckMenuItems("");
        }

        /// <summary>
        /// Does not mark the event handled or move focus. It only attaches the error, or re-checks
        /// the matching keyword.
        /// </summary>
        void cmbkeyword_LostFocus(object sender, RoutedEventArgs e)
        {
            ClearErrors();
            if (!Source.Contains(cmbkeyword.Text))
            {
                if (!KeyWordsList.Contains(cmbkeyword.Text))
                {
                    ValidationHelper.SetValidation(cmbkeyword, errormessage, Validate);
                    cmbkeyword.Validate();
                }
                else
                    UnCheckMenuItems(cmbkeyword.Text);
            }
        }

        /// <summary>
        /// Empty text is always an error. Non-empty text passes if it is in Source, or in
        /// KeyWordsList when that list is set. On error, setting e.Handled stops the routed event,
        /// and focus returns to the editable text box so the user stays in the field.
        /// </summary>
        private void ValidateData(RoutedEventArgs e)
        {
            ClearErrors();
            if (!string.IsNullOrEmpty(cmbkeyword.Text))
            {
                if (!Source.Contains(cmbkeyword.Text))
                {
                    if (KeyWordsList == null || !KeyWordsList.Contains(cmbkeyword.Text))
                    {
                        ValidationHelper.SetValidation(cmbkeyword, errormessage, Validate);
                        cmbkeyword.Validate();
                        e.Handled = true;
                        UnCheckMenuItems(cmbkeyword.Text);
                        cmbkeyword.EditableTextBox.Focus();
                    }
                    else
                    {
                        UnCheckMenuItems(cmbkeyword.Text);
                    }
                }
            }
            else
            {
                ValidationHelper.SetValidation(cmbkeyword, errormessage, Validate);
                cmbkeyword.Validate();
                e.Handled = true;
                cmbkeyword.EditableTextBox.Focus();
                UnCheckMenuItems(cmbkeyword.Text);
            }

        }
        /// <summary>
        /// Both focus handlers go through the same validation.
        /// </summary>
        private void dpmKeyword_GotFocus(object sender, RoutedEventArgs e)
        {
            ValidateData(e);
        }

        private void GALDALINComboBoxWithKeyword_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ValidateData(e);
        }
        #endregion
    }
}
