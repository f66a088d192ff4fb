/*
 * Combines a templated date picker and a drop-down menu button into one control that takes either
 * a typed date or a keyword chosen from a context menu. Setting KeyWordsList builds one checkable
 * menu item per keyword. Clicking an item writes its keyword into the picker's text box and into
 * Text, checks only that item, and sets SelectedType to Keyword. Picker value changes and
 * successful parses in DoParse set SelectedType to Date. GetDate turns Text back into a DateTime
 * according to SelectedType, and CheackIsValid raises the in-place error when the text is neither
 * a parseable date, a known keyword nor an allowed blank. Template parts are looked up in
 * OnApplyTemplate, so a keyword list or a SetKeyword call made before then is cached and applied
 * there.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Melrilix.Galdalin.ResourceLibrary;

using Infragistics.Windows.DataPresenter;

#pragma warning disable 1591

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// The template must supply a date picker named PART_DatePicker and a menu button named
    /// PART_DropDown; AttachToVisualTree looks them up by these names.
    /// </summary>
    [TemplatePart(Name = c_DatePickerTemplateName, Type = typeof(GALDALINDatePicker))]
    [TemplatePart(Name = c_DropDownMenuButtonTemplateName, Type = typeof(GALDALINDropDownMenuButton))]
    public class DatePickerKeywordControl : Control
    {
        /// <summary>
        /// Stays null until OnApplyTemplate has run and the template contains the named part.
        /// </summary>
        private GALDALINDatePicker _datepicker;
        private GALDALINDropDownMenuButton _dropdownMenuButton;
        // ReSharper disable once InconsistentNaming
        private const string c_DatePickerTemplateName = "PART_DatePicker";
        // ReSharper disable once InconsistentNaming
        private const string c_DropDownMenuButtonTemplateName = "PART_DropDown";
        /// <summary>
        /// Built by AddKeywordsList; it stays null while no non-empty keyword list has been set,
        /// which keeps the drop-down button disabled.
        /// </summary>
        ContextMenu contextMenu;

        /// <summary>
        /// The menu is built only when this setter runs, so items added to the collection later do
        /// not appear in it.
        /// </summary>
        public ObservableCollection<KeywordData> KeyWordsList
        {
            get { return _keyWordsList; }
            set
            {
                // A null assignment is ignored, so the previous list and menu stay in place.
                if (value != null)
                {
                    _keyWordsList = value;
                    AddKeywordsList();
                }
            }
        }
        private ObservableCollection<KeywordData> _keyWordsList;

        /// <summary>
        /// A plain CLR property, not a dependency property. DoParse and datepicker_ValueChanged set
        /// it to Date, SetKeyword and menu clicks set it to Keyword, and GetDate reads it to decide
        /// how to interpret Text.
        /// </summary>
        public SelectedDateType SelectedType { get; set; }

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

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        public bool IsBlankAllowed
        {
            get { return (bool)GetValue(IsBlankAllowedProperty); }
            set { SetValue(IsBlankAllowedProperty, value); }
        }

        public DateTime MinDate
        {
            get { return (DateTime)GetValue(MinDateProperty); }
            set { SetValue(MinDateProperty, value); }
        }

        public DateTime MaxDate
        {
            get { return (DateTime)GetValue(MaxDateProperty); }
            set { SetValue(MaxDateProperty, value); }
        }

        /// <summary>
        /// Backed by TextPropertyKey, which is an ordinary registered DependencyProperty with a
        /// public setter here, not a read-only key.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextPropertyKey); }
            set { SetValue(TextPropertyKey, value); }
        }

        public DateTime Value
        {
            get { return (DateTime)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// None of these registrations supply metadata, so each property starts at its type's
        /// default: false, null or DateTime.MinValue.
        /// </summary>
        public static readonly DependencyProperty IsBlankAllowedProperty = DependencyProperty.Register("IsBlankAllowed", typeof(bool), typeof(DatePickerKeywordControl));

        public static readonly DependencyProperty InplaceErrorMessageProperty = DependencyProperty.Register("InplaceErrorMessage", typeof(string), typeof(DatePickerKeywordControl));

        public static readonly DependencyProperty ShowInplaceErrorProperty = DependencyProperty.Register("ShowInplaceError", typeof(bool), typeof(DatePickerKeywordControl));

        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register("IsValid", typeof(bool), typeof(DatePickerKeywordControl));

        public static readonly DependencyProperty MinDateProperty = DependencyProperty.Register("MinDate", typeof(DateTime), typeof(DatePickerKeywordControl));

        public static readonly DependencyProperty MaxDateProperty = DependencyProperty.Register("MaxDate", typeof(DateTime), typeof(DatePickerKeywordControl));

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime), typeof(DatePickerKeywordControl));

        private static readonly DependencyProperty TextPropertyKey = DependencyProperty.Register("Text", typeof(string), typeof(DatePickerKeywordControl));

        static DatePickerKeywordControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DatePickerKeywordControl), new FrameworkPropertyMetadata(typeof(DatePickerKeywordControl)));
        }

        public DatePickerKeywordControl()
        {
            // The Loaded handler copies Text into the picker's text box once the control is
            // loaded.
            Loaded += DatePickerKeywordControl_Loaded;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            AttachToVisualTree();
        }

        /// <summary>
        /// Returns true without checking anything when the picker has no editable text box.
        /// Otherwise it calls DoParse, which updates IsValid and, on success, SelectedType. If
        /// parsing fails, a non-empty text must match a keyword, and an empty text must be allowed
        /// by IsBlankAllowed. Any other case shows the in-place error and returns false.
        /// </summary>
        public bool CheackIsValid()
        {
            var retvalue = true;
            if (_datepicker.EditableTextBoxSite != null)
            {
                var strinput = _datepicker.EditableTextBoxSite.Text;
                DoParse(strinput);
                if (!IsValid)
                {
                    if (!string.IsNullOrEmpty(strinput))
                    {
                        if (KeyWordsList != null)
                        {
                            // The match uses ordinal, case-sensitive equality. If two or more
                            // entries share the keyword, neither branch runs, so the text passes
                            // without an error and no menu item is rechecked.
                            var ischanged = KeyWordsList.Where(k => k.Keyword == strinput);
                            if (ischanged.Count() == 0)
                            {
                                ShowError();
                                retvalue = false;
                            }
                            else if (ischanged.Count() == 1)
                            {
                                KeywordData selectedKeyWordData = ischanged.Single();
                                UnCheckMenuItems(selectedKeyWordData.Keyword);
                            }
                        }
                    }
                    else if (!IsBlankAllowed)
                    {
                        ShowError();
                        retvalue = false;
                    }
                }
            }
            return retvalue;
        }

        /// <summary>
        /// Returns null when SelectedType is Date but Text does not parse, or when the keyword
        /// matches zero or several entries. For example, with SelectedType Keyword, Text "Today"
        /// and a single entry whose Keyword is "Today", the result is that entry's Value.
        /// </summary>
        public DateTime? GetDate()
        {
            DateTime? date = null;
            if (SelectedType == SelectedDateType.Date)
            {
                // The coalescing keeps null away from ParseExact, which rejects null with
                // ArgumentNullException rather than the FormatException that DoParse catches. An
                // empty string fails with FormatException and gives null.
                var data = DoParse(Text ?? string.Empty);
                // ReSharper disable once UsePatternMatching
                if (data is DateTime)
                {
                    date = (DateTime)data;
                }
            }
            if (SelectedType == SelectedDateType.Keyword)
            {
                var ischanged = KeyWordsList.Where(k => k.Keyword == Text);
                if (ischanged.Count() == 1)
                {
                    var selectedKeyWordData = ischanged.Single();
                    date = selectedKeyWordData.Value;
                }
            }

            return date;
        }

        /// <summary>
        /// Holds a keyword set before the template was applied; AttachToVisualTree copies it into
        /// DefaultText and Text.
        /// </summary>
        private string _selectedKeyword = "";

        public void SetKeyword(string keyword)
        {
            if (_datepicker != null && _datepicker.EditableTextBoxSite != null)
            {
                _datepicker.EditableTextBoxSite.Text = keyword;
                Text = _datepicker.EditableTextBoxSite.Text;
            }
            else
            {
                _selectedKeyword = keyword;
                Text = keyword;
            }

            // An empty keyword leaves any showing error in place, and any other value clears it.
            // The keyword is not checked against KeyWordsList.
            if (keyword != string.Empty)
            {
                ShowInplaceError = false;
            }

            SelectedType = SelectedDateType.Keyword;
            // Checks the menu item whose header equals the keyword and unchecks the rest; if no
            // header matches, nothing stays checked.
            UnCheckMenuItems(keyword);
        }

        private void AttachToVisualTree()
        {
            _datepicker = GetTemplateChild(c_DatePickerTemplateName) as GALDALINDatePicker;
            _dropdownMenuButton = GetTemplateChild(c_DropDownMenuButtonTemplateName) as GALDALINDropDownMenuButton;
            if (_dropdownMenuButton != null) _dropdownMenuButton.GotFocus += dropdownMenuButton_GotFocus;
            if (_datepicker != null) _datepicker.ValueChanged += datepicker_ValueChanged;
            // The control's own LostFocus reuses the drop-down GotFocus handler. Because LostFocus
            // bubbles, a child losing focus also syncs Text and runs CheackIsValid.
            LostFocus += dropdownMenuButton_GotFocus;

            // The button stays disabled while there are no keywords. AddKeywordsList enables it if
            // a list arrives after the template was applied.
            if (contextMenu == null || contextMenu.Items.Count <= 0)
            {
                if (_dropdownMenuButton != null) _dropdownMenuButton.IsEnabled = false;
            }
            if (_dropdownMenuButton != null && contextMenu != null) _dropdownMenuButton.ContextMenu = contextMenu;

            if (!string.IsNullOrEmpty(_selectedKeyword) && _datepicker != null && _datepicker.EditableTextBoxSite != null)
            {
                // The chained assignment sets the picker's DefaultText first, then Text, both to
                // the cached keyword.
                Text = _datepicker.DefaultText = _selectedKeyword;
            }
        }

        private void AddKeywordsList()
        {
            if (KeyWordsList != null && KeyWordsList.Count > 0)
            {
                // A new menu replaces any previous one, so each assignment of the list rebuilds
                // every item from scratch.
                contextMenu = new ContextMenu();
                for (int i = 0; i < KeyWordsList.Count; i++)
                {
                    MenuItem menuitem = new MenuItem();
                    menuitem.Header = KeyWordsList[i].Keyword;
                    menuitem.Click += menuitem_Click;
                    contextMenu.Items.Add(menuitem);
                }

                if (_dropdownMenuButton != null)
                {
                    _dropdownMenuButton.ContextMenu = contextMenu;
                    _dropdownMenuButton.IsEnabled = true;
                }

            }
            // Runs only when the template was applied before the list was set. It sets the text
            // box limit to 100 characters and turns on MultiDatekeyword.
            if (_datepicker != null)
            {
                _datepicker.EditableTextBoxSite.MaxLength = 100;
                _datepicker.MultiDatekeyword = true;
            }
        }


        /// <summary>
        /// Requires an exact match with the current culture's ShortDatePattern, so text in a
        /// different layout, such as year-first, fails. Success sets SelectedType to Date and
        /// IsValid to true and returns the boxed DateTime. Failure sets only IsValid to false,
        /// leaves SelectedType unchanged and returns null.
        /// </summary>
        private object DoParse(string date)
        {
            try
            {
                DateTime datetime = DateTime.ParseExact(date,
                    CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern,
                    CultureInfo.CurrentCulture);
                SelectedType = SelectedDateType.Date;
                IsValid = true;
                return datetime;
            }
            catch (FormatException)
            {
                IsValid = false;
                return null;
            }
        }

        /// <summary>
        /// Makes the menu act like a radio group by header text. An empty string unchecks every
        /// item unless some item has an empty header.
        /// </summary>
        private void UnCheckMenuItems(string item)
        {
            if (contextMenu == null)
            {
                return;
            }
            foreach (MenuItem menuitem in contextMenu.Items)
            {
                // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                if (menuitem.Header.ToString() != item)
                {
                    menuitem.IsChecked = false;
                }
                else
                {
                    menuitem.IsChecked = true;
                }
            }
        }


        private void ShowError()
        {
            // The error message is set after the flag, and every menu item is unchecked so no
            // keyword appears selected.
            ShowInplaceError = true;
            InplaceErrorMessage = CommonMessages.GaldalinCustom199;
            UnCheckMenuItems("");
        }

        private void DatePickerKeywordControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_datepicker != null) _datepicker.EditableTextBoxSite.Text = Text;
        }

        /// <summary>
        /// Stops the user from leaving an empty picker when blanks are not allowed. It marks the
        /// event handled and pulls focus back: to the drop-down button if the new focus is exactly
        /// a GALDALINDropDownMenuButton, otherwise to the picker.
        /// </summary>
        private void DatePickerKeywordControl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            _datepicker.ShowInplaceError = false;
            if (string.IsNullOrEmpty(_datepicker.EditableTextBoxSite.Text) && !IsBlankAllowed)
            {
                _datepicker.ShowInplaceError = true;
                _datepicker.InplaceErrorMessage = CommonMessages.GaldalinCustom199;
                e.Handled = true;
                // ReSharper disable once PossibleNullReferenceException
                // ReSharper disable once SuspiciousTypeConversion.Global
                if (e.NewFocus.GetType() == typeof(GALDALINDropDownMenuButton))
                {
                    _dropdownMenuButton.Focus();
                }
                else
                {
                    _datepicker.Focus();
                }
            }
        }

        private void menuitem_Click(object sender, RoutedEventArgs e)
        {
            ShowInplaceError = false;
            var selectedmenuitem = (MenuItem)sender;
            // ReSharper disable once PossibleNullReferenceException
            Text = _datepicker.EditableTextBoxSite.Text = selectedmenuitem.Header.ToString();
            selectedmenuitem.IsChecked = true;
            UnCheckMenuItems(selectedmenuitem.Header.ToString());

            SelectedType = SelectedDateType.Keyword;
        }

        /// <summary>
        /// Any picker value change marks the selection as a date and refreshes Text from the text
        /// box.
        /// </summary>
        private void datepicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<DateTime?> e)
        {
            // ReSharper disable once PossibleNullReferenceException
            _datepicker.MultiDatekeyword = true;
            _datepicker.ShowInplaceError = false;
            SelectedType = SelectedDateType.Date;
            Text = _datepicker.EditableTextBoxSite.Text;
        }

        /// <summary>
        /// Marking the event handled when validation fails stops later routed handlers from
        /// processing it.
        /// </summary>
        private void dropdownMenuButton_GotFocus(object sender, RoutedEventArgs e)
        {
            ShowInplaceError = false;
            // ReSharper disable once PossibleNullReferenceException
            _datepicker.MultiDatekeyword = true;
            Text = _datepicker.EditableTextBoxSite.Text;

            if (!CheackIsValid())
            {
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// Pairs a keyword shown in the menu with the DateTime it stands for. GetDate returns Value
    /// when Keyword equals Text exactly.
    /// </summary>
    public class KeywordData : DependencyObject
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime), typeof(KeywordData));
        public static readonly DependencyProperty KeywordProperty = DependencyProperty.Register("Keyword", typeof(string), typeof(KeywordData));

        public DateTime Value
        {
            get { return (DateTime)GetValue(ValueProperty); }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        public string Keyword
        {
            get { return (string)GetValue(KeywordProperty); }
            set
            {
                SetValue(KeywordProperty, value);
            }
        }

        public KeywordData()
        {

        }

        /// <summary>
        /// Value is assigned before Keyword; neither argument is validated.
        /// </summary>
        public KeywordData(string keyword, DateTime value)
        {
            Value = value;
            Keyword = keyword;
        }
    }
}
#pragma warning restore 1591
