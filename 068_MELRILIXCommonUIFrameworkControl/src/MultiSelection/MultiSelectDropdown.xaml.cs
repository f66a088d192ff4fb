using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

using Melrilix.Galdalin.ResourceLibrary;

using DataGrid = System.Windows.Controls.DataGrid;
using DataGridCell = System.Windows.Controls.DataGridCell;
using DataRecord = Infragistics.Windows.DataPresenter.DataRecord;
using Field = Infragistics.Windows.DataPresenter.Field;
using FieldLayout = Infragistics.Windows.DataPresenter.FieldLayout;
using System.Runtime.CompilerServices;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    /// <summary>
    /// Interaction logic for MultiSelectDropdown.xaml
    /// </summary>
    public partial class MultiSelectDropdown : System.Windows.Controls.UserControl, IDisposable
    {
        /// <summary>
        /// Called with Text by IsValid and Validate, and a null callback counts as valid.
        /// ShowInPlaceError replaces it with a callback that always fails.
        /// ResetControlsForValidateInPlaceError puts back the callback that ShowInPlaceError replaced.
        /// </summary>
        public ValidateCallBack ValidateCallBack;
        #region "Member variables"
        /// <summary>
        /// Return and Escape clear this flag so the typing branch at the end of
        /// mainCombo_PreviewKeyUp is skipped for that key. The handler sets it back to true before
        /// it returns.
        /// </summary>
        private bool _fetchDataFlag = true;
        private bool _isDefaultRecordSet;
        /// <summary>
        /// Set when keyboard focus leaves the text box for something other than the grid or a
        /// context menu. Cleared again when focus or typing comes back. BindGrid reads it to commit
        /// a result that arrives after the user has left.
        /// </summary>
        private bool _isFocusMovedOut;
        /// <summary>
        /// True once a record has been committed. While it is true, losing keyboard focus does not
        /// commit the last record a second time.
        /// </summary>
        private bool _isRecordSelectedFlg;
        /// <summary>
        /// Set by the Ctrl+A command so that the key-up of that gesture is not treated as typed
        /// text.
        /// </summary>
        private bool _isSelectAll;
        private bool _isSingleSelectionOnly = true;
        /// <summary>
        /// The constructor overwrites this value through InitializeSettings.
        /// </summary>
        private int _minCharactersTyped = 2;
        /// <summary>
        /// In milliseconds. The constructor overwrites this value through InitializeSettings.
        /// </summary>
        private int _timerInterval = 500;
        /// <summary>
        /// The last committed record. Navigation-only selections never update it. Escape restores
        /// it, and the include handler compares against it to suppress events for the same item.
        /// </summary>
        private Infragistics.Windows.DataPresenter.Record _previousSelectedRecord;
        /// <summary>
        /// Holds the Ctrl+M binding until Loaded, where it is replaced by the Ctrl+A binding of the
        /// text box.
        /// </summary>
        private KeyBinding _keyBinding;
        private PromptManager _promptManager;
        /// <summary>
        /// This grid is the only item of mainCombo, so the drop-down part of the combo shows it.
        /// </summary>
        private GALDALINComboItemGrid mainComboGrid = new GALDALINComboItemGrid();
        private string _promptText = string.Empty;
        /// <summary>
        /// The PART_EditableTextBox of the combo template. It stays null until the template is
        /// applied, and Dispose sets it back to null.
        /// </summary>
        private TextBox mainComboTextBox;
        private DispatcherTimer _timer;
        private string tooltipText;
        private string validationErrorMessage;
        private CommandBinding remoteSearchCommandBinding = new CommandBinding(RemoteSearchRoutedCommand);
        private CommandBinding selectAllCommandBinding = new CommandBinding(SelectAllRoutedCommand);
        private bool _disableRemoteCommandGesture;
        /// <summary>
        /// Items left out of the filter results, matched by ID. They also suppress filtering and
        /// the remote search for text that starts one of their values.
        /// </summary>
        private IList<ILookUpDataItem> _excludeItems;
        private bool _setLastSelectedRecordOnLostFocus;
        /// <summary>
        /// An item inserted into ComboGridDataSource because it was missing from it. At most one is
        /// kept at a time, and the next one replaces it.
        /// </summary>
        private ILookUpDataItem _unSavedDataItem;
        private bool _useCustomComparisonDelegate;
        private bool _isInPlaceError;
        private bool _setCustomListDefaultValue;
        private Guid _defaultCustomFieldGuid = Guid.Empty;
        #endregion
        #region "Constructors"
        /// <summary>
        /// Builds the control: reads settings, creates the timer, wires the combo, grid and
        /// commands, and puts the grid into the combo as its single item.
        /// </summary>
        public MultiSelectDropdown()
        {
            InitializeComponent();
            // Must run before the timer is created so that the configured interval, not the field
            // initializer, goes into the timer.
            InitializeSettings();
            InitializeTimerPropertiesAndEvents();
            InitializeComboEvents();
            InitializeGridPropertiesandEvents();
            InitializeControlCommands();
            // The grid is added as an item, so opening the drop-down shows the grid rather than a
            // plain list.
            mainCombo.Items.Add(mainComboGrid);
            Loaded += MultiSelectDropdown_Loaded;
            mainCombo.Focus();
            // Only the fields of ComboGridFieldLayout are shown. Data items never generate columns
            // of their own.
            mainComboGrid.FieldLayoutSettings.AutoGenerateFields = false;
            _promptManager = new PromptManager(this);
            mainCombo.GotFocus += mainCombo_GotFocus;

            // Forced so the control itself can receive focus.
            if (!this.Focusable)
            {
                this.Focusable = true;
            }
        }
        #endregion

        #region "Events"
        /// <summary>
        /// Uses this class's own LostFocusEvent. It is raised only from
        /// mainComboTextBox_LostKeyboardFocus after focus has really left, not on every focus
        /// change inside the control.
        /// </summary>
        public event RoutedEventHandler LostFocus
        {
            add { AddHandler(LostFocusEvent, value); }
            remove { RemoveHandler(LostFocusEvent, value); }
        }
        public event DropDownLoaded OnDropDownLoaded;
        public event ItemSelectedDelegate OnItemSelected;
        public event ComplexLookupSearch OnNoMatchFound;
        public event EventHandler OnRemoteSearchExecuted;
        public event SelectedItemsChangedDelegate SelectedItemsChanged;


        /// <summary>
        /// FieldSortDescription for a selected column for native client side sorting.
        /// </summary>
        public Infragistics.Windows.DataPresenter.FieldSortDescription ClientSideGridFieldSortDescription { get; set; }

        public ILookupPersistenceService LookupPersistenceService { get; set; }

        #endregion
        #region "Dependancy properties"
        /// <summary>
        /// Dependency property to set the combo grid data source.
        /// </summary>
        [Description("Allows the consumer of this control to set an IEnumerable Data Source to the Grid portion of this control.")]
        public IEnumerable ComboGridDataSource
        {
            get { return (IEnumerable)GetValue(ComboGridDataSourceProperty); }
            // Bindings and styles call SetValue directly and skip this setter. Only assignments
            // from code run the layout check and the rebinding.
            set
            {
                // The field layout must be assigned before the data source, otherwise this throws.
                if (mainComboGrid.FieldLayouts == null || mainComboGrid.FieldLayouts.Count == 0)
                {
                    throw new ApplicationException(CommonMessages.GaldalinCustom274);
                }
                SetValue(ComboGridDataSourceProperty, value);
                // A new seed list makes any earlier filtered list stale. Setting it to null also
                // rebinds the grid once with an empty source before the seed binding below.
                ComboGridFilteredDataSource = null;
                // isSeedData is true, so a pending commit for a user who already left focus is not
                // applied to seed data.
                BindGrid(value, true);
            }
        }

        /// <summary>
        /// Dependency property to set the grid FieldLayout
        /// </summary>
        [Description("Allows the consumer of this control to set a custom Fieldlayout for the Grid portion of this control.")]
        public FieldLayout ComboGridFieldLayout
        {
            get { return (FieldLayout)GetValue(ComboGridFieldLayoutProperty); }
            set
            {
                SetValue(ComboGridFieldLayoutProperty, value);
            }
        }

        /// <summary>
        /// Dependency property to set the combo grid filtered data source.
        /// </summary>
        [Description("Allows the consumer of this control to set an IEnumerable Data Source to the Grid portion of this control after a filter operation such as remote data fetch and bind.")]
        public IEnumerable ComboGridFilteredDataSource
        {
            get { return (IEnumerable)GetValue(ComboGridFilteredDataSourceProperty); }
            set
            {
                // The same precondition as ComboGridDataSource: the field layout must exist before
                // data is assigned.
                if (mainComboGrid.FieldLayouts == null || mainComboGrid.FieldLayouts.Count == 0)
                {
                    throw new ApplicationException(CommonMessages.GaldalinCustom274);
                }
                SetValue(ComboGridFilteredDataSourceProperty, value);
                // isSeedData is false. If focus has already moved out, the last record is
                // committed and its display name is shown.
                BindGrid(value, false);
            }
        }

        public bool DisableRemoteCommandGesture
        {
            get { return _disableRemoteCommandGesture; }
            set
            {
                _disableRemoteCommandGesture = value;
                // Removes the gesture only while _keyBinding is in this control's InputBindings.
                // Setting the property back to false does not add it again.
                if (value && _keyBinding != null && InputBindings != null && InputBindings.Contains(_keyBinding))
                {
                    InputBindings.Remove(_keyBinding);
                }
            }
        }

        /// <summary>
        /// Dependency property to set the display name caption. The default caption is "Name". If caption required is diffrent then this
        /// property has to be set.
        /// </summary>
        public string DisplayNameCaption
        {
            get { return (string)GetValue(DisplayNameCaptionProperty); }
            set { SetValue(DisplayNameCaptionProperty, value); }
        }

        public bool EnableAutoCompleteOnEnterKey
        {
            get { return (bool)GetValue(EnableAutoCompleteOnEnterKeyProperty); }
            set { SetValue(EnableAutoCompleteOnEnterKeyProperty, value); }
        }

        public IList<ILookUpDataItem> ExcludeItems
        {
            get { return _excludeItems; }
            set { _excludeItems = value; }
        }

        public bool IsAutoCompleteEnabled
        {
            get { return (bool)GetValue(IsAutoCompleteEnabledProperty); }
            set { SetValue(IsAutoCompleteEnabledProperty, value); }
        }

        public bool IsSetCustomListDefaultValue
        {
            get { return _setCustomListDefaultValue; }
            set { _setCustomListDefaultValue = value; }
        }


        public Guid DefaultCustomFieldGuid
        {
            get { return _defaultCustomFieldGuid; }
            set { _defaultCustomFieldGuid = value; }
        }


        public bool IsSingleSelectionOnly
        {
            get { return _isSingleSelectionOnly; }
            set
            {
                _isSingleSelectionOnly = value;
                mainComboGrid.IsSingleSelectionOnly = value;
            }
        }

        public bool IsValid
        {
            get
            {
                // No callback means valid.
                return this.ValidateCallBack == null || this.ValidateCallBack(this.Text);
            }
        }

        public GALDALINDropDownMenuButton MenuContainer
        {
            get { return btnContentMenu; }
        }

        public Visibility MenuContainerVisibility
        {
            set { btnContentMenu.Visibility = value; }
        }

        public int MinimumCharactersTyped
        {
            get { return _minCharactersTyped; }
            // Filtering, the timer and the lost-focus search use this value, compared against the
            // trimmed text length.
            set { _minCharactersTyped = value; }
        }
        /// <summary>
        /// Dependancy property for minimum number of characters to type before refining the list as per the search text.
        /// </summary>
        [Description("Specifies the length of the search string that triggers filtering.")]
        public int MinimumSearchLength
        {
            get { return (int)GetValue(MinimumSearchLengthProperty); }
            set { SetValue(MinimumSearchLengthProperty, value); }
        }

        public string PromptText
        {
            get { return _promptText; }
            set { _promptText = value; }
        }
        /// <summary>
        /// Dependancy Property for Selected ID
        /// </summary>
        public string SelectedID
        {
            get { return (string)GetValue(SelectedIDProperty); }
            set { SetValue(SelectedIDProperty, value); }
        }
        #endregion
        #region "Exposed Properties"
        /// <summary>
        /// Returns the index of the item if its present in the grid data source. Returns -1 if does not exist.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                // A null SelectedID is looked up as an empty string.
                var id = (String.IsNullOrEmpty(SelectedID)) ? string.Empty : SelectedID;
                return mainComboGrid.GetSelectedIndexOfItem(id);
            }
            set
            {
                // Non-negative values select that index in the grid. -1 clears the text and all
                // selections. Other negative values are ignored.
                if (value >= 0)
                {
                    mainComboGrid.SetSelectedItemAtIndex(value);
                }
                else if (value.Equals(-1))
                {
                    // Both the dependency property and the combo text are cleared so they stay
                    // equal.
                    Text = mainCombo.Text = string.Empty;
                    mainComboGrid.SelectAllClearAllSelections(true);
                }
            }
        }

        /// <summary>
        /// ILookupDataItem of the Selected Item returns null if no item exists in the grid data source matching the SelectedID.
        /// </summary>
        public ILookUpDataItem SelectedItem
        {
            get
            {
                // A null SelectedID is looked up as an empty string, so with nothing selected this
                // returns whatever the grid reports for an empty ID.
                var id = (String.IsNullOrEmpty(SelectedID)) ? string.Empty : SelectedID;
                return mainComboGrid.GetSelectedItemForId(id);
            }
            set
            {
                // Assigning null changes nothing. Use ClearAllSelections or SelectedIndex = -1 to
                // clear.
                if (value != null)
                {
                    var selectedItems = new List<object>();
                    selectedItems.Add(value.ID);
                    SetSelectedValues(selectedItems);

                    if (mainComboTextBox != null)
                    {
                        // Selects the text so the next keystroke replaces it.
                        mainComboTextBox.SelectAll();
                    }
                }
            }
        }

        public IList<ILookUpDataItem> SelectedValues
        {
            get { return mainComboGrid.GetModifiedDataSource(); }
        }

        /// <summary>
        /// Get whether or not this control should reset the state of the control to the last selected item, when this control loses focus.
        /// </summary>
        public bool SetLastSelectedRecordOnLostFocus
        {
            get { return _setLastSelectedRecordOnLostFocus; }
            set { _setLastSelectedRecordOnLostFocus = value; }
        }

        /// <summary>
        /// Dependency property for setting/getting textbox content.
        /// </summary>
        [Description("Specifies the current text of the control.")]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public int TimerInterval
        {
            get { return _timerInterval; }
            set
            {
                _timerInterval = value;
                // Depends on the timer made in the constructor. Dispose sets it to null, so this
                // must not be set after Dispose.
                _timer.Interval = new TimeSpan(0, 0, 0, 0, _timerInterval);
            }
        }

        public bool UseClientSideGridSorting { get; set; }

        public bool UseCustomComparisonDelegate
        {
            get { return _useCustomComparisonDelegate; }
            set { _useCustomComparisonDelegate = value; }
        }

        public bool UseMultiColumnSearchMode
        {
            get { return (bool)GetValue(UseMultiColumnSearchModeProperty); }
            set { SetValue(UseMultiColumnSearchModeProperty, value); }
        }

        public Style ValidateErrorStyle
        {
            get { return (Style)GetValue(ValidateErrorStyleProperty); }
            set { SetValue(ValidateErrorStyleProperty, value); }
        }

        public bool ValidateForInPlaceError
        {
            get { return (bool)GetValue(ValidateForInPlaceErrorProperty); }
            set { SetValue(ValidateForInPlaceErrorProperty, value); }
        }

        public string ValidationErrorMessage
        {
            get
            {
                // Empty is returned in place of null, so callers can test with
                // string.IsNullOrEmpty or compare with string.Empty.
                if (!string.IsNullOrEmpty(validationErrorMessage))
                {
                    return validationErrorMessage;
                }
                return string.Empty;
            }
            set { validationErrorMessage = value; }
        }
        internal TextBox InternalTextBox
        {
            get { return mainComboTextBox; }
        }
        #endregion


        /// <summary>
        /// Identifies the LookupID as sent to the control by the C# callee, if set by the control consumer.
        /// </summary>
        /// <UsageNotes>
        /// This field is made public for deriving classes to set.
        /// </UsageNotes>
        public LookupControlType LookupID {get;set;}

        #region "Public Methods"

        public bool IsInPlaceError
        {
            get { return _isInPlaceError; }
            set { _isInPlaceError = value; }
        }

        /// <summary>
        /// When true, the item selection events are raised even if the same item is selected again.
        /// </summary>
        public bool RaiseItemSelectionEventsForSameItem { get; set; }

        /// <summary>
        /// Indicates whether the item selection events were already raised for the current selection.
        /// </summary>
        public bool isSelectedItemFired { get; set; }

        /// <summary>
        /// Simple logic that iterates the list of records, compares the record that the user typed to the exact match records and bring them on top
        /// so that the exact match come first in the grid.
        /// </summary>
        /// <param name="matchedRecords"></param>
        public void BringExactMatchedRecordsOnTop(IList matchedRecords)
        {
            // Changes the given list in place, so it must allow RemoveAt and Insert. Matching is
            // case-insensitive on trimmed values against mainCombo.Text.
            if (matchedRecords != null && matchedRecords.Count > 0)
            {
                var exactMatchedRecords = new List<ILookUpDataItem> ();
                // The count is taken before removals. The check inside the loop stops once
                // removals have made the list shorter.
                var totalRecords = matchedRecords.Count;

                for (int index = 0; index < totalRecords; index++)
                {
                    if (index >= matchedRecords.Count)
                    {
                        break;
                    }

                    ILookUpDataItem dataItem = (ILookUpDataItem) matchedRecords[index];
                    // Exact match only. With the text "abc", an item "ABC " matches but "abcd"
                    // does not.
                    if (mainCombo.Text != null && dataItem.SearchFieldValue != null && dataItem.SearchFieldValue.ToLower().Trim().Equals(mainCombo.Text.ToLower().Trim()))
                    {
                        exactMatchedRecords.Add(dataItem);
                        matchedRecords.RemoveAt(index);
                    }
                }   
                
                if (exactMatchedRecords != null && exactMatchedRecords.Count > 0)
                {
                    // Exact matches go back at the front in the order they were found. For "abc",
                    // [abcd, ABC, xabc] becomes [ABC, abcd, xabc].
                    int runningIndexValue = 0;
                    foreach (ILookUpDataItem item in exactMatchedRecords)
                    {
                        matchedRecords.Insert(runningIndexValue, item);
                        runningIndexValue++;
                    }
                    // The first exact match becomes the active record.
                    SetActiveRecord(0);
                }
            }
        }

        /// <summary>
        /// Clear all the listed items and clear the text box. Note that calling this function does not allow the user to read the clear value.
        /// </summary>
        public void ClearAllSelections()
        {
            // Selections are cleared before the text, and the chained assignment empties
            // SelectedID, mainCombo.Text and Text.
            mainComboGrid.SelectAllClearAllSelections(true);
            Text = mainCombo.Text = SelectedID = string.Empty;
            // With no previous record, Escape shows the prompt again instead of restoring an item.
            _previousSelectedRecord = null;
            _isDefaultRecordSet = false;
            _isRecordSelectedFlg = false;
        }

        /// <summary>
        /// This behaviour resets the PromptText to basic white.
        /// </summary>
        public void ClearPromptText()
        {
            if (mainComboTextBox != null)
            {
                _promptManager.ClearPromptText();
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        public Field FillGrid(string fieldName, string labelName, int cellMaxWidth,
                              int cellWidth, bool allowResize, bool allowEdit,
                              Visibility objVisibility, bool isExpandable)
        {
            // Builds the field only. The caller must insert it into a layout.
            return new Field
            {
                Name = fieldName,
                Label = labelName,
                Settings =
                {
                    AllowResize = allowResize,
                    AllowEdit = allowEdit,
                    CellMaxWidth = cellMaxWidth,
                    CellWidth = cellWidth
                },
                IsExpandable = isExpandable,
                Visibility = objVisibility
            };
        }
        /// <summary>
        /// Hides UIElement.Focus. Only calls made through this type reach the text box, and a call
        /// through a UIElement reference still runs the base method.
        /// </summary>
        public void Focus()
        {
            SetFocus();
        }

        /// <summary>
        /// Highlight the rows in the grid that has the necessary matched results.
        /// </summary>
        public void HighLightRowWithMatchedText()
        {
            HighLightRowWithMatchedText(false);
        }

        /// <summary>
        /// Using delimited text as input, check the rows in the grid that has the necessary matched result.
        /// </summary>
        /// <param name="isDeleteKeyPressed"></param>
        public void HighLightRowWithMatchedText(bool isDeleteKeyPressed)
        {
            if (string.IsNullOrEmpty(mainCombo.Text))
            {
                return;
            }

            // Terms are separated by ';' and empty ones are dropped. "abc;de;" gives ["abc",
            // "de"].
            var textList = mainCombo.Text.Split(new[]
                    {
                        ";"
                    }, StringSplitOptions.RemoveEmptyEntries);
            if (textList.Length != 0)
            {
                // Only the last term is checked against the prompt and the excluded items, but
                // every term is passed to the filter.
                string textToCompare = textList[textList.Length - 1];
                // The gray prompt text is never used as a search.
                if (!string.IsNullOrEmpty(PromptText) && textToCompare.ToLower().Trim().Equals(PromptText.ToLower().Trim()))
                {
                    return;
                }
                if (ExcludeItems != null)
                {
                    foreach (ILookUpDataItem item in ExcludeItems)
                    {
                        // Stops when an excluded item starts with the typed term and its display
                        // name equals Text, so the list is left as it is for that item.
                        if (item.SearchFieldValue.ToLower().Trim().StartsWith(textToCompare.ToLower().Trim()) && item.DisplayName.ToLower().Trim().Equals(Text.ToLower().Trim()))
                        {
                            return;
                        }
                    }
                }

                // A last term of only spaces does not filter.
                if (!string.IsNullOrEmpty(textToCompare.Trim()))
                {
                    ShowRecordsInGridMatchingFilter(textList, isDeleteKeyPressed);
                }
            }
        }

        /// <summary>
        /// Makes the record at the specified index active and brings it into view.
        /// </summary>
        public void SetActiveRecord(int indexOfRecord)
        {
            // The index is not range-checked. It must lie between 0 and Records.Count - 1 when any
            // records exist.
            if (mainComboGrid != null && mainComboGrid.Records != null && mainComboGrid.Records.Count > 0)
            {
                mainComboGrid.ActiveRecord = mainComboGrid.Records[indexOfRecord];
                if (mainComboGrid.ActiveRecord != null)
                {
                    mainComboGrid.BringRecordIntoView(mainComboGrid.ActiveRecord);
                }
            }
        }

        public void SetFocus()
        {
            if (mainComboTextBox != null)
            {
                mainComboTextBox.Focus();
            }
        }

        /// <summary>
        /// This behaviour sets the PromptText to Gray color.
        /// </summary>
        public void SetPromptText()
        {
            if (mainComboTextBox != null)
            {
                _promptManager.SetPromptText();
            }
        }

        /// <summary>
        /// Set the list of items that has to be selected from the parent program using this control.
        /// </summary>
        /// <param name="keyList">List of Key strings exactly matching the ID of the ILookupDataItem</param>
        public void SetSelectedValues(List<Object> keyList)
        {
            // Keys must match ILookUpDataItem.ID exactly.
            mainComboGrid.SetSelectedItems(keyList);
            if (mainComboGrid.ActiveRecord != null)
            {
                // Only the active record after selection is remembered. With several keys, that is
                // the record the grid made active.
                _previousSelectedRecord = mainComboGrid.ActiveRecord;
                _isDefaultRecordSet = true;
                _isRecordSelectedFlg = true;
            }
        }

        /// <summary>
        /// This is a public method to select the current record programmatically.
        /// </summary>
        /// <param name="collapseDropDown">Boolean flag to collapse/expand the drop down.</param>
        public void SelectRecordExplicit(bool collapseDropDown)
        {
            SetSelectedRecord(collapseDropDown);
        }

        /// <summary>
        /// This method allows the parent program using this control to set validation error message if the combo validation fails.
        /// </summary>
        /// <param name="errorMessage">Error Message.</param>
        public void SetValidationErrorMessage(string errorMessage)
        {
            ValidationErrorMessage = errorMessage;
            // ValidateTheCombo always fails, so the combo is put into the error state with this
            // message.
            ValidationHelper.SetValidation(mainCombo, errorMessage, ValidateTheCombo);
        }

        /// <summary>
        /// Enables the parent program using this control to validate the control epicitly and see if the current selection is valid.
        /// </summary>
        /// <returns></returns>
        public bool Validate()
        {
            if (this.ToolTip != null)
            {
                // Keeps the consumer's tooltip so it can be put back after an invalid pass. While
                // the value is invalid, the ToolTip is null and this stored text is kept.
                tooltipText = this.ToolTip.ToString();
            }
            bool isValid;
            if (ValidateCallBack != null)
            {
                isValid = ValidateCallBack(Text);
            }
            else
            {
                isValid = true;
            }

            ValidationHelper.SetHasError(mainCombo, !isValid);            
            // The parameter is named isInvalid, but isValid is passed. The error button is
            // collapsed when the value is valid and shown when it is invalid.
            SetInPlaceErrorIconVisibilityStatus(isValid);
            
            this.ToolTip = isValid ? tooltipText : null;

            if (!isValid)
            {                
                IsInPlaceError = true;
            }
            else
            {
                IsInPlaceError = false;
            }
            return isValid;
        }
        #endregion

        /// <summary>
        /// Releases the timer, the grid, the text box and combo event handlers and the command bindings.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed path does any work. No unmanaged state is held.
            if (disposing)
            {
                if (_timer != null)
                {
                    // The timer is stopped before the tick handler is removed, so no tick can
                    // arrive while the control is being torn down.
                    if (_timer.IsEnabled)
                    {
                        _timer.IsEnabled = false;
                    }
                    _timer.Tick -= _timer_Tick;
                    _timer = null;
                }

                if (mainComboGrid != null)
                {
                    mainComboGrid.OnComboGridItemIncluded -= mainComboGrid_OnComboGridItemIncluded;
                    mainComboGrid.PreviewMouseLeftButtonUp -= mainComboGrid_PreviewMouseLeftButtonUp;
                    mainComboGrid.OnTabPressedEvent -= mainComboGrid_OnTabPressedEvent;
                    mainComboGrid.RecordActivated -= mainComboGrid_RecordActivated;
                    mainComboGrid.PreviewKeyDown -= mainComboGrid_PreviewKeyDown;
                    // The source is released before the grid is disposed, so the grid drops its
                    // records first.
                    mainComboGrid.DataSource = null;
                    mainComboGrid.Dispose();
                    mainComboGrid = null;
                }

                if (mainComboTextBox != null)
                {
                    mainComboTextBox.TextChanged -= mainComboTextBox_TextChanged;
                    mainComboTextBox.GotMouseCapture -= mainComboTextBox_GotMouseCapture;
                    mainComboTextBox.MouseDoubleClick -= mainComboTextBox_MouseDoubleClick;
                    mainComboTextBox.LostKeyboardFocus -= mainComboTextBox_LostKeyboardFocus;
                    mainComboTextBox.KeyDown -= mainComboTextBox_KeyDown;
                    mainComboTextBox = null;
                }

                if (mainCombo != null)
                {
                    mainCombo.PreviewKeyUp -= mainCombo_PreviewKeyUp;
                    mainCombo.DropDownOpened -= mainCombo_DropDownOpened;
                    mainCombo.DropDownClosed -= mainCombo_DropDownClosed;
                    mainCombo.SelectionChanged -= mainCombo_SelectionChanged;
                    mainCombo = null;
                }

                // Clearing empties the list the consumer passed in, not a copy.
                if (_excludeItems != null)
                {
                    _excludeItems.Clear();
                    _excludeItems = null;
                }

                if (remoteSearchCommandBinding != null)
                {
                    remoteSearchCommandBinding.Executed -= remoteSearchCommandBinding_Executed;
                    remoteSearchCommandBinding = null;
                }

                if (_promptManager != null)
                {
                    _promptManager = null;
                }

                if (_promptText != null)
                {
                    _promptText = null;
                }

                if (_unSavedDataItem != null)
                {
                    _unSavedDataItem = null;
                }

                // This also removes the Ctrl+M binding added in InitializeControlCommands.
                if (CommandBindings != null)
                {
                    CommandBindings.Clear();
                }

                if (InputBindings != null)
                {
                    InputBindings.Clear();
                }

                PreviewMouseDown -= MultiSelectDropdown_PreviewMouseDown;
                Loaded -= MultiSelectDropdown_Loaded;
            }
        }
    }
}
