using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using Infragistics.Windows.DataPresenter;
using Melrilix.Galdalin.ResourceLibrary;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    public partial class MultiSelectDropdown
    {

        #region Dependency Property Callbacks
        /// <summary>
        /// Property changed event callback for ComboGridFieldLayout property.
        /// </summary>
        private static void OnComboGridFieldLayoutChange(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The old layout is removed first, so the grid never holds more than one layout.
            var multiSelectDropDown = sender as MultiSelectDropdown;
            multiSelectDropDown.mainComboGrid.FieldLayouts.Clear();
            if (e.NewValue != null && e.NewValue is FieldLayout)
            {
                var fieldLayout = (FieldLayout) e.NewValue;
                // The ID and IsIncluded fields are inserted into the caller's layout object ahead
                // of its own fields.
                multiSelectDropDown.SetFieldLayouts(fieldLayout);
                multiSelectDropDown.mainComboGrid.FieldLayouts.Add(fieldLayout);
                // The sort applies only when client-side sorting is on and a description was set
                // before the layout.
                if (multiSelectDropDown.UseClientSideGridSorting && multiSelectDropDown.ClientSideGridFieldSortDescription != null)
                {
                    fieldLayout.SortedFields.Add(multiSelectDropDown.ClientSideGridFieldSortDescription);
                }
            }
            
            if (multiSelectDropDown.ComboGridDataSource != null)
            {
                // The existing data is rebound against the new layout.
                multiSelectDropDown.BindGrid(multiSelectDropDown.ComboGridDataSource,false);
                if (multiSelectDropDown.IsSingleSelectionOnly)
                {
                    // In single selection, the current SelectedID is selected again, because
                    // rebinding lost the selection.
                    var selectedValue = new List<Object>();
                    selectedValue.Add(multiSelectDropDown.SelectedID);
                    multiSelectDropDown.SetSelectedValues(selectedValue);
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// This function decides on the type of key pressed on he data grid.
        /// Returns true if the character pressed is a alphanumeric key on the keyboard or
        /// 1. Left Ctrl/Right Ctrl key of the keyboard.
        /// 2. Enter / Escape
        /// any of the Shift + combination
        /// else false.
        /// </summary>
        private bool AlphaNumericOrCertainModifierKeys(KeyEventArgs e)
        {
            bool alphabeticKeyPressed = false;
            // Any key held with Shift alone counts, except Home and End, which only extend the
            // selection.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
            {
                if (e.Key == Key.End || e.Key == Key.Home)
                {
                    alphabeticKeyPressed = false;    
                }
                else
                {
                    alphabeticKeyPressed = true;    
                }
            }
            else
            {
                if ((e.Key == Key.LeftShift || e.Key == Key.RightShift) && e.Key >= Key.D0 && e.Key <= Key.D9)
                {
                    alphabeticKeyPressed = true;
                }
                //Alphanumeric keys and symbols keys.
                else if ((e.Key >= Key.D0 && e.Key <= Key.D9)
                          || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
                          || (e.Key >= Key.A && e.Key <= Key.Z)
                          || (e.Key >= Key.OemSemicolon && e.Key <= Key.Oem8)
                          || e.Key == Key.OemMinus
                          || e.Key == Key.OemPeriod
                          || e.Key == Key.Oem3 || e.Key == Key.OemComma
                          )
                {
                    alphabeticKeyPressed = true;
                    return alphabeticKeyPressed;    
                }
            }
            if (!alphabeticKeyPressed)
            {
                if (e.Key.Equals(Key.Return)
                    || e.Key.Equals(Key.Escape) || e.Key.ToString().Equals("Back")
                    || e.Key.ToString().Equals("Delete")
                    || (e.SystemKey.ToString().Equals("Down") &&
                        e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
                    || (e.Key == Key.Down || e.Key == Key.Up)
                    || (e.Key.Equals(Key.Tab) || (e.Key.Equals(Key.Space) && !string.IsNullOrEmpty(mainCombo.Text.Trim()))))
                {
                    alphabeticKeyPressed = true;
                }
            }
            return alphabeticKeyPressed;
        }

        /// <summary>
        /// Binds the grid with specified data source and sets the first record active by default.
        /// </summary>
        private void BindGrid(IEnumerable dataSource, bool isSeedData)
        {
            if (dataSource != null)
            {                
                // Only lists are reordered, and the reorder happens in place, so a seed list
                // passed here is reordered as well.
                if (dataSource is IList)
                {
                    // A consumer delegate replaces the built-in reorder, and the list it returns
                    // is what gets bound.
                    if (ArrangeExactMatchedRecordsOnTop != null)
                    {
                        dataSource = ArrangeExactMatchedRecordsOnTop(dataSource as IList);
                        SetActiveRecord(0);
                    }
                    else
                    {
                        BringExactMatchedRecordsOnTop(dataSource as IList);                        
                    }
                }
            }

            // Setting null first forces a full rebind even when the same instance is assigned
            // again.
            mainComboGrid.DataSource = null;
            mainComboGrid.DataSource = dataSource;

            // An empty result is stored as a null source. MatchesExistForCurrentSearchString and
            // OnNoMatchFound depend on that.
            if (mainComboGrid.Records != null && mainComboGrid.Records.Count == 0)
            {
                mainComboGrid.DataSource = null;
                mainComboGrid.SelectedValue = "";
                SelectedID = string.Empty;
            }
            
            if (mainComboGrid != null && mainComboGrid.DataSource != null && mainComboGrid.Records != null && mainComboGrid.Records.Count > 0)
            {
                // The first record is always the active one after binding.
                mainComboGrid.Records[0].IsActive = true;
                // Filtered results that arrive after the user left the box are committed, and the
                // display name is shown.
                if (_isFocusMovedOut && !isSeedData)
                {
                    SetLastSelectedRecord();                    
                    if (SelectedItem != null && SelectedItem != null)
                    {
                        if (OnFormatDisplayName != null)
                        {
                            mainCombo.Text = OnFormatDisplayName(new FormatDisplayNameEventArgs(SelectedItem));
                        }
                        else
                        {
                            mainCombo.Text = SelectedItem.DisplayName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clear the selected item properies SelectedIndex, SelectedItem and SelectedID.
        /// </summary>
        private void ClearSelectedItemState()
        {
            // The SelectedIndex setter also clears the text.
            if (SelectedIndex != -1)
            {
                SelectedIndex = -1;
            }

            if (SelectedItem != null)
            {
                SelectedItem = null;
            }

            SelectedID = String.Empty;

        }

        /// <summary>
        /// Check if the specified item is already present in the dataSource.
        /// </summary>
        /// <param name="item">The item that is being evaluated.</param>
        /// <param name="dataSource">Collection of items.</param>
        /// <returns>True if the item is found in the data source, false otherwise.</returns>
        private bool DoesItemExist(ILookUpDataItem item, IList dataSource)
        {
            bool isFound = false;

            if (dataSource != null)
            {
                foreach (ILookUpDataItem obj in dataSource)
                {
                    // Items are compared by ID. A null item is never found.
                    if (item != null && obj.ID.Equals(item.ID))
                    {
                        isFound = true;
                        break;
                    }
                }
            }
            return isFound;
        }

        /// <summary>
        /// Enables the autorefresh timer.
        /// </summary>
        /// <param name="ignoreLengthCheck">If true will ignore the minimum search length condition to execute the timer, else will enforce the timer
        /// execution on and above the minimum search length condition, mainly used for Backspace key operation.</param>
        private void EnableDisableTimer(bool ignoreLengthCheck)
        {
            if (!ignoreLengthCheck)
            {
                // Example with MinimumCharactersTyped 2: " a " trims to "a" of length 1, so the
                // timer is not started.
                if (mainCombo.Text != null && mainCombo.Text.Trim().Length < _minCharactersTyped)
                {
                    return;
                }
            }

            // The gray prompt text never starts a search.
            if (mainCombo.Text != null && !mainCombo.Text.Equals(PromptText))
            {
                // This method only ever starts the timer. _timer_Tick stops it after raising the
                // search.
                if (!_timer.IsEnabled)
                {
                    _timer.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Expands and collapses the drop down.
        /// </summary>
        /// <param name="isExpanded">Value is true when a drop down is expanded other wise
        /// value is false for collapsed state of the drop down.</param>
        private void ExpandCollapseDropdown(bool isExpanded)
        {
            if (isExpanded)
            {
                if (!mainCombo.IsDropDownOpen)
                {
                    mainCombo.IsDropDownOpen = true;
                }
            }
            else
            {
                if (mainCombo.IsDropDownOpen)
                {
                    mainCombo.IsDropDownOpen = false;
                }
            }
        }

        /// <summary>
        /// This private method returns the search text of the included item in the grid when only single selection is allowed,
        /// otherwise the current text.
        /// </summary>
        /// <returns>delimited string</returns>
        private string GetDelimitedValues()
        {
            string combinedValues = !string.IsNullOrEmpty(Text) ? Text : string.Empty;
            
            // In multi-selection, the current Text is returned unchanged.
            if (IsSingleSelectionOnly)
            {
                if (mainComboGrid.DataSource is IList || mainComboGrid.DataSource != null)
                {
                    if (mainComboGrid.DataSource != null)
                    {
                        // The last included item in the bound source wins, and a null search value
                        // becomes empty.
                        foreach (var tmpItem in (IEnumerable)mainComboGrid.DataSource)
                        {
                            if (tmpItem is ILookUpDataItem)
                            {
                                var item = tmpItem as ILookUpDataItem;
                                if (item.IsIncluded)
                                {
                                    combinedValues = item.SearchFieldValue == null ? string.Empty : item.SearchFieldValue;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached only when the grid has no source. The remembered record is used
                    // instead.
                    if (_previousSelectedRecord != null)
                    {
                        if ((_previousSelectedRecord as DataRecord).DataItem is ILookUpDataItem)
                        {
                            var item = (_previousSelectedRecord as DataRecord).DataItem as ILookUpDataItem;
                            if (item.IsIncluded)
                            {
                                combinedValues = item.SearchFieldValue;
                            }
                        }
                    }
                }
            }

            return combinedValues;
        }
        /// <summary>
        /// Returns the last character in the string.
        /// </summary>
        /// <param name="stringToCheck">the string to check</param>
        private string GetLastCharacter(string stringToCheck)
        {
            string lastChar = "";
            // An empty string gives "". A null argument throws.
            if (stringToCheck.Length > 0)
            {
                lastChar = stringToCheck[stringToCheck.Length - 1].ToString();
            }
            return lastChar;
        }

        /// <summary>
        /// This private method returns false if the key pressed is a valid key.
        /// </summary>        
        private bool IgnoreKeys(KeyEventArgs e)
        {
            bool ignoreKey = true;

            if (AlphaNumericOrCertainModifierKeys(e))
            {
                ignoreKey = false;
            }

            return ignoreKey;
        }

        /// <summary>
        /// Set the default to control
        /// </summary>
        private void ResetDefaults()
        {
            // Resets the fields only. Reset calls ClearAllSelections afterwards for the grid and
            // text.
            _isDefaultRecordSet = false;
            _isRecordSelectedFlg = false;
            _fetchDataFlag = true;
            _isFocusMovedOut = false;
            _isSelectAll = false;
            _isSingleSelectionOnly = true;
            _promptText = string.Empty;
            _setLastSelectedRecordOnLostFocus = false;
            _isInPlaceError = false;
        }
        #endregion

        #region Initialization Functions    
        private void InitializeComboEvents()
        {
            this.PreviewMouseDown +=MultiSelectDropdown_PreviewMouseDown;
            mainCombo.PreviewKeyUp += mainCombo_PreviewKeyUp;
            mainCombo.DropDownOpened += mainCombo_DropDownOpened;
            mainCombo.DropDownClosed += mainCombo_DropDownClosed;
            mainCombo.SelectionChanged += mainCombo_SelectionChanged;
        }

        private void InitializeControlCommands()
        {
            CommandBindings.Add(remoteSearchCommandBinding);
            // Ctrl+M runs the remote search command.
            _keyBinding = new KeyBinding(RemoteSearchRoutedCommand, new KeyGesture(Key.M, ModifierKeys.Control));
            InputBindings.Add(_keyBinding);
            remoteSearchCommandBinding.Executed += remoteSearchCommandBinding_Executed;
        }



        private void InitializeGridPropertiesandEvents()
        {
            mainComboGrid.ContextMenu = null;
            // The drop-down grid is limited to 200 pixels in height and scrolls beyond that.
            mainComboGrid.MaxHeight = 200;
            mainComboGrid.FieldSettings.CellClickAction = CellClickAction.SelectCell;
            // No column can be sized below 50.
            mainComboGrid.FieldSettings.CellMinWidth = 50;
            mainComboGrid.FieldSettings.AllowGroupBy = false;
            mainComboGrid.FieldLayoutSettings.AllowFieldMoving = AllowFieldMoving.Yes;
            mainComboGrid.GroupByAreaLocation = GroupByAreaLocation.Default;
            mainComboGrid.OnComboGridItemIncluded += mainComboGrid_OnComboGridItemIncluded;
            mainComboGrid.PreviewMouseLeftButtonUp += mainComboGrid_PreviewMouseLeftButtonUp;
            mainComboGrid.PreviewMouseLeftButtonDown += mainComboGrid_PreviewMouseLeftButtonDown;
            mainComboGrid.OnTabPressedEvent += mainComboGrid_OnTabPressedEvent;
            mainComboGrid.RecordActivated += mainComboGrid_RecordActivated;
            mainComboGrid.PreviewKeyDown += mainComboGrid_PreviewKeyDown;
            mainComboGrid.ColumnSizeChanged += mainComboGrid_ColumnSizeChanged;

        }

        private void InitializeSettings()
        {
            // TryParse writes 0 when the key is missing or not a number, so the field initializers
            // 2 and 500 do not survive a failed parse.
            int.TryParse(Utility.GetConfigKeyValue("DEFAULT_MIN_CHARACTERS_TYPED"), out _minCharactersTyped);
            int.TryParse(Utility.GetConfigKeyValue("TIMER_INTERVAL_MILLISECONDS"), out _timerInterval);
        }

        private void InitializeTimerPropertiesAndEvents()
        {
            // A DispatcherTimer ticks on the UI thread, so the tick handler may touch controls
            // directly.
            _timer = new DispatcherTimer(DispatcherPriority.Render);
            // The interval is in milliseconds. 500 gives half a second of quiet before the remote
            // search is raised.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, _timerInterval);
            _timer.IsEnabled = false;
            _timer.Tick += _timer_Tick;
        }

        #endregion

        #region Generic Methods

        /// <summary>
        /// Make the Un saved Item shown in grid to be ordered.
        /// </summary>
        /// <param name="item"></param>
        private void InsertItemIntoSortedOrder(ILookUpDataItem item)
        {
            int i = 0;
            // Requires ComboGridDataSource to be an IList of ILookUpDataItem. The item goes before
            // the first element that compares greater, so [Apple, Cherry] plus Banana gives index
            // 1, and equal values go after existing ones.
            foreach (ILookUpDataItem tmpItem in ComboGridDataSource)
            {
                if (String.Compare(tmpItem.SearchFieldValue, item.SearchFieldValue) > 0)
                {
                    break;
                }
                i++;
            }
            ((IList)ComboGridDataSource).Insert(i, item);
        }
                    
        private bool MatchesExistForCurrentSearchString()
        {
            // BindGrid stores empty results as null, so a bound source means at least one match.
            return (!string.IsNullOrEmpty(mainCombo.Text) && mainComboGrid.DataSource != null);
        }

        /// <summary>
        /// Load componenet and style template and bind the combo and control events and internal events.
        /// </summary>
        private void MultiSelectDropdown_Loaded(object sender, RoutedEventArgs e)
        {
            // The template is applied by now, so the text box can be found and wired.
            SetUnderlyingComboTextBox();

            if (mainComboTextBox != null)
            {
                mainComboTextBox.CommandBindings.Add(selectAllCommandBinding);
                // Ctrl+A is bound on the text box and replaces the Ctrl+M binding held in
                // _keyBinding.
                _keyBinding = new KeyBinding(SelectAllRoutedCommand, new KeyGesture(Key.A, ModifierKeys.Control));
                mainComboTextBox.InputBindings.Add(_keyBinding);
                selectAllCommandBinding.Executed += selectAllCommandBinding_Executed;
                if (SelectedItem != null)
                {
                    if (OnFormatDisplayName != null)
                    {
                        mainCombo.Text = OnFormatDisplayName(new FormatDisplayNameEventArgs(SelectedItem));                    
                    }
                    else
                    {
                        mainCombo.Text = SelectedItem.DisplayName;
                    }
                }
            }
            // With nothing selected, the prompt is shown.
            if (SelectedItem == null)
            {
                SetPromptText();
            }

            if (OnDropDownLoaded != null)
            {
                OnDropDownLoaded(this, new EventArgs());
            }

        }

        /// <summary>
        /// Clears the prompt text, moves the focus into the text box when its view is clicked and restores the persisted column sizes.
        /// </summary>
        /// <param name="sender">Control in question</param>
        /// <param name="e">Event arguments</param>
        private void MultiSelectDropdown_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearPromptText();
            // A click on the text area focuses the box and selects all its text. Marking it
            // handled keeps the click from placing the caret and undoing the selection.
            if (e.OriginalSource.ToString().Equals("System.Windows.Controls.TextBoxView"))
            {
                if (_isFocusMovedOut)
                {
                    _isFocusMovedOut = false;
                }
                if (mainComboTextBox != null && !mainComboTextBox.IsFocused)
                {
                    mainComboTextBox.Focus();
                    mainComboTextBox.SelectAll();
                    e.Handled = true;
                }
            }
            // Persisted column widths are applied again on every mouse down, before the list is
            // used.
            if (LookupPersistenceService != null)
            {
                LPD gridSettings = LookupPersistenceService.Load(LookupPersistenceService.Key);
                if (gridSettings != null)
                {
                    LoadGridColumnSizesWithPersistenceData(gridSettings);
                }
            }
        }

        /// <summary>
        /// This private method sets the field layout for the grid control.
        /// </summary>
        /// <param name="fieldLayout"></param>
        private void SetFieldLayouts(FieldLayout fieldLayout)
        {
            short currentIndex = 0;
            // The hidden ID field always sits at index 0 of the layout.
            fieldLayout.Fields.Insert(currentIndex++, FillGrid("ID", "", 0, 0, false, false, Visibility.Collapsed, false));
            var objIsIncludedField = FillGrid("IsIncluded", "", 30, 30, false, true, Visibility.Visible, false);
            var objFieldSettings = new FieldSettings();
            // FindResource throws if IncludeFieldCell is not found from this control.
            objFieldSettings.CellValuePresenterStyle = (Style)FindResource("IncludeFieldCell");
            // Assigning a new FieldSettings discards the widths and flags FillGrid put on the
            // field. The two widths are set again below.
            objIsIncludedField.Settings = objFieldSettings;

            objIsIncludedField.Settings.CellWidth = 30;
            objIsIncludedField.Settings.CellMaxWidth = 30;
            // The check box column is visible only in multi-selection, at index 1.
            objIsIncludedField.Visibility = IsSingleSelectionOnly ? Visibility.Collapsed : Visibility.Visible;
            fieldLayout.Fields.Insert(currentIndex++, objIsIncludedField);
        }

        /// <summary>
        /// This private method sets the focus on the grid.
        /// Focus is set on the grid only when the focus is on the text box.
        /// </summary>
        private void SetFocusOnGrid()
        {
            mainComboGrid.Focus();
            // Key-up handling stops while the grid has focus. DropDownClosed attaches it again.
            mainCombo.PreviewKeyUp -= mainCombo_PreviewKeyUp;
        }

        /// <summary>
        /// Set the icon visibility of the ControlSelected inplaceerror default behavior.
        /// </summary>
        /// <param name="isInvalid"></param>
        private void SetInPlaceErrorIconVisibilityStatus(bool isInvalid)
        {
            Visibility status = Visibility.Visible;
            TextBox txtBox = null;
            GALDALINImageButton btn = null;
            // This finds the text box in the ComboBox template that is associated with this
            // control and then looks in its template for the button used for 
            // displaying the error image.    
            status = isInvalid ? Visibility.Collapsed : Visibility.Visible;

            if (mainCombo != null && mainCombo.Template != null)
            {

                // Both template part names must exist. If either is missing, the icon is left as
                // it is.
                txtBox = mainCombo.Template.FindName("PART_EditableTextBox", mainCombo) as TextBox;


                if (txtBox != null && txtBox.Template != null)
                {
                    btn = txtBox.Template.FindName("PART_InplaceErrorButton", txtBox) as GALDALINImageButton;

                    if (btn != null)
                    {
                        if (btn.Visibility != status)
                        {
                            btn.Visibility = status;
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Appropriate record is selected as per the conditions   
        /// 1. When the text changes in the textbox or
        /// 2. When the record is active
        /// </summary>
        private void SetLastSelectedRecord()
        {
            if (_isDefaultRecordSet)
            {
                // A previous record, or with no default set typed Text, is committed together with
                // a bound source.
                if (_previousSelectedRecord != null && mainComboGrid.DataSource != null)
                {
                    SetSelectedRecord(false);
                    _isRecordSelectedFlg = true;
                }
            }
            else
            {
                if (_previousSelectedRecord != null)
                {
                    if (mainComboGrid.DataSource != null)
                    {
                        SetSelectedRecord(false);
                        _isRecordSelectedFlg = true;
                    }
                }
                else if (mainComboGrid.DataSource != null && !string.IsNullOrEmpty(Text))
                {
                    SetSelectedRecord(false);
                    _isRecordSelectedFlg = true;

                }
            }

            // A null source means the last search matched nothing, so the consumer is told which
            // text failed.
            if (mainComboGrid.DataSource == null)
            {
                if (OnNoMatchFound != null)
                {
                    OnNoMatchFound(Text);
                }
            }
        }

        /// <summary>
        /// On escape of drop down or editing previous saved value,
        /// 1. The editable text box should show the previous highlighted record in the grid.
        /// 2. The grid also should be populated with the data matching the editable text box. SO do a rebinding on grid.
        /// 
        /// On Cancel sometimes the previous record is also null. in such cases show the prompt text.
        /// </summary>
        private void SetLastSelectedRecordOnEscapeKey()
        {
            if (_previousSelectedRecord != null)
            {
                if ((_previousSelectedRecord as DataRecord).DataItem is ILookUpDataItem)
                {
                    ILookUpDataItem item = (_previousSelectedRecord as DataRecord).DataItem as ILookUpDataItem;
                    // Puts the restored item back into the seed list if it is missing, so it can
                    // be selected there.
                    SetUnSavedItem(item);
        
                    // With the list closed, the full seed list replaces a filtered one. Clearing
                    // ComboGridFilteredDataSource through its setter also rebinds once with null.
                    if (!mainCombo.IsDropDownOpen && mainComboGrid.DataSource != ComboGridDataSource)
                    {
                        if (ComboGridFilteredDataSource != null)
                        {
                                ComboGridFilteredDataSource = null;
                        }
                        mainComboGrid.DataSource = null;
                        mainComboGrid.DataSource = ComboGridDataSource;

                    }
                    mainComboGrid.SelectRecord(_previousSelectedRecord);
                        
                        
                   // Makes the restored record active and scrolls to it when it is found in the
                   // seed list.
                   if (SelectedIndex != -1)
                    {
                            SetActiveRecord(SelectedIndex);
                       
                    }

                    _isRecordSelectedFlg = true;
                }
            }
            else
            {
                // The prompt comes back only when no default record was ever set.
                if (!_isDefaultRecordSet)
                {
                    SetPromptText();
                }
            }

            if (!string.IsNullOrEmpty(mainCombo.Text))
            {
                mainComboTextBox.SelectAll();
            }

            if (mainComboGrid.DataSource == null)
            {
                if (OnNoMatchFound != null)
                {
                    OnNoMatchFound(Text);
                }
            }
        }

        /// <summary>
        /// Selects the record in the grid.
        /// </summary>
        /// <param name="collapseDropdown">when true Collapses the combo drop down.</param>
        /// <param name="isNavigationOnly">When true does not commit the selection.</param>
        private void SetSelectedRecord(bool collapseDropdown, bool isNavigationOnly)
        {
            // The grid selects its active record. With isNavigationOnly set, the selection is not
            // committed.
            mainComboGrid.SelectRecord(isNavigationOnly);

            // Only committed selections become the record Escape restores.
            if (mainComboGrid.ActiveRecord != null && !isNavigationOnly)
            {
                _previousSelectedRecord = mainComboGrid.ActiveRecord;
            }

            if (collapseDropdown && mainCombo.IsDropDownOpen)
            {
                mainCombo.IsDropDownOpen = false;
            }
            // Once the list is closed after a selection, the full seed list is shown again and the
            // active record moves to the selection.
            if (!mainCombo.IsDropDownOpen &&  mainComboGrid.DataSource != ComboGridDataSource && SelectedItem !=null)
            {
                mainComboGrid.DataSource = null;
                mainComboGrid.DataSource = ComboGridDataSource;
                if (SelectedIndex != -1)
                {
                    SetActiveRecord(SelectedIndex);
                }
                if (ComboGridFilteredDataSource != null)
                {
                    // The filtered list is emptied in place, so the consumer's list object becomes
                    // empty.
                    if (ComboGridFilteredDataSource is IList)
                    {
                        ((IList)ComboGridFilteredDataSource).Clear();
                    }
                }
            }
            if (SelectedItem != null)
            {
                // A successful selection removes any in-place error.
                ResetControlsForValidateInPlaceError();
            }
        }

        /// <summary>
        /// Selects the record in the grid.
        /// </summary>
        /// <param name="collapseDropdown">when true Collapses the combo drop down.</param>    
        private void SetSelectedRecord(bool collapseDropdown)
        {
            SetSelectedRecord(collapseDropdown, false);
        }

        /// <summary>
        /// Gets the TextBox control in the Combo Box and assigns the event handlers to it.
        /// </summary>        
        private void SetUnderlyingComboTextBox()
        {
            // A direct cast throws if the template part is not a TextBox.
            var txtBox =
                (TextBox)
                    mainCombo.Template.FindName("PART_EditableTextBox", mainCombo);
            if (txtBox != null)
            {
                mainComboTextBox = txtBox;
                if (mainComboTextBox != null)
                {
                    // Handlers are removed before being added, so repeated calls from Loaded and
                    // GotFocus never attach them twice.
                    UnRegisterTextBoxEvents();
                    mainComboTextBox.TextChanged += mainComboTextBox_TextChanged;
                    mainComboTextBox.MouseDoubleClick += mainComboTextBox_MouseDoubleClick;
                    mainComboTextBox.GotMouseCapture += mainComboTextBox_GotMouseCapture;
                    mainComboTextBox.LostKeyboardFocus += mainComboTextBox_LostKeyboardFocus;
                    mainComboTextBox.KeyDown += mainComboTextBox_KeyDown;
                }
            }
        }

        /// <summary>
        /// Set the Unsaved item in the source list at appropriate position.
        /// </summary>
        private void SetUnSavedItem(ILookUpDataItem item)
        {
            // Runs only for list sources that do not already contain the item, compared by ID.
            if ((ComboGridDataSource != null) && (ComboGridDataSource is IList)
                && (!DoesItemExist(item, ComboGridDataSource as IList)))
            {
                if (_unSavedDataItem != null)
                {
                    //Remove the unsaved values from the IList
                    ((IList)ComboGridDataSource).Remove(_unSavedDataItem);
                }
                InsertItemIntoSortedOrder(item);
                _unSavedDataItem = item;
            }
        }

        /// <summary>
        /// This is used to show in place error if validateCallBack is found to be false. It checks the error message instantiated by the user
        /// it not reverts back to the default message "Select an item" else sets the utilized message to the Default Error Message.
        /// </summary>
        private void ShowInPlaceError()
        {
            // The default message is used only when no message was set.
            string defaultErrorMessage = Melrilix.Galdalin.ResourceLibrary.CommonMessages.SelectAnItem;
            if (string.IsNullOrEmpty(ValidationErrorMessage))
            {
                ValidationErrorMessage = defaultErrorMessage;
            }
            SetValidationErrorMessage(ValidationErrorMessage);
            // ValidateThisDropDown always fails, so Validate below marks the control invalid until
            // ResetControlsForValidateInPlaceError runs.
            this.ValidateCallBack = ValidateThisDropDown;
            ValidationHelper.SetValidation(this, ValidationErrorMessage, ValidateThisDropDown);

            Validate();
        }
        public void SaveSeedData()
        {
            // The records now bound become the seed list. The setter throws without a field layout
            // and clears the filtered list.
            ComboGridDataSource = mainComboGrid.DataSource;
            _previousSelectedRecord = null;
            _unSavedDataItem = null;
        }

        public void Reset()
        {
            // Fields first, then the grid and text, then the error state.
            ResetDefaults();
            ClearAllSelections();
            ResetControlsForValidateInPlaceError();
        }
        /// <summary>
        /// This private method filteres out only those records in the datagrid that has the text specified.
        /// The criteria for filtering is 'Contains' for each entry in the textlist.
        /// </summary>
        /// <param name="textListToCompare">List of text strings to compare</param>
        /// <param name="isDeleteKeyPressed">Check for backspace</param>
        private void ShowRecordsInGridMatchingFilter(string[] textListToCompare, bool isDeleteKeyPressed)
        {
            IEnumerable matchedDataSource = null;
            try
            {
                if (textListToCompare == null || textListToCompare.Length == 0)
                {
                    return;
                }

                // By default the search runs over what is already shown, so each typed character
                // narrows the previous result.
                IEnumerable tempDataSource = mainComboGrid.DataSource;
                if (isDeleteKeyPressed)
                {
                    //if we have less than the minimum characters typed, we revert to the entire data source (i.e. clear out the filterd data)
                    //If we have more or equal the minimum characters, entered, we onl want searches based on the currently filtered data only.
                    if (!string.IsNullOrEmpty(mainCombo.Text) && mainCombo.Text.Trim().Length < _minCharactersTyped)
                    {
                        tempDataSource = ComboGridDataSource;
                    }
                    else
                    {
                        tempDataSource = ComboGridFilteredDataSource != null ? ComboGridFilteredDataSource : ComboGridDataSource;
                    }
                }
                if (!UseMultiColumnSearchMode)
                {
                    IList<ILookUpDataItem> matchedRecords = new List<ILookUpDataItem>();
                    if (_useCustomComparisonDelegate)
                    {
                        if (OnCustomComparisonDelegate != null)
                        {
                            // The delegate receives only the first term.
                            matchedRecords = OnCustomComparisonDelegate(this, new CustomComparisonDelegateEventArgs(textListToCompare[0], tempDataSource != null ? tempDataSource : ComboGridDataSource));
                        }
                    }
                    else
                    {
                        if (mainComboGrid.DataSource == null)
                        {
                            mainComboGrid.DataSource = tempDataSource;
                        }

                    if (mainComboGrid.DataSource != null){
                    foreach (ILookUpDataItem tmpItem in tempDataSource)
                    {
                        //Every value at the delimiter is compared and the records that match the comparison are shown in the grid.
                        foreach (string strTerm in textListToCompare)
                        {
                            // A case-insensitive "Contains" on the search value. An item is added
                            // once for each term it contains.
                            if (tmpItem.SearchFieldValue != null &&
                                tmpItem.SearchFieldValue.ToUpper().Trim().Contains(strTerm.ToUpper().Trim()))
                            {
                                if (matchedRecords == null)
                                {
                                    matchedRecords = new List<ILookUpDataItem>();
                                }
                                matchedRecords.Add(tmpItem);
                            }
                        }
                    }
                }
                    }
                    if (matchedRecords != null)
                    {
                        // The same list is changed and returned.
                        matchedRecords = RemoveExludedItemsFromMatchedRecords(matchedRecords);
                        matchedDataSource = matchedRecords.Cast<ILookUpDataItem>();
                    }
                }
                else
                {
                    // Multi-column mode splits only the first term on spaces, and it always
                    // searches the full seed list.
                    string[] wordsToCompare = textListToCompare[0].Split(' ');
                    // A set, so a record found by several words or by both passes appears once.
                    var matchedRecords = new HashSet<IMultiColSearchLookUpDataItem>(); 
                    tempDataSource = ComboGridDataSource;
                    if (tempDataSource != null)
                    {
                        string matchedKeyName = string.Empty;

                        //1. iterate over every word for exact matches
                        foreach (var wordToCompare in wordsToCompare)
                        {
                            //2. iterate over every record
                            foreach (var recordToCompare in tempDataSource.Cast<IMultiColSearchLookUpDataItem>())
                            {
                                //3. then check if any column equals the word we are looking for                                
                                bool found =
                                    recordToCompare.SearchFieldValueList.Any(
                                        kvp =>
                                        {
                                            var matchIsFound = kvp.Value != null && kvp.Value.ToUpper().Equals(wordToCompare.ToUpper());
                                            if (matchIsFound)
                                            {
                                                if (matchedKeyName.Equals(string.Empty))
                                                {
                                                    // The first column that matches, for any word or
                                                    // record, fixes the column whose value is shown for
                                                    // every later match.
                                                    matchedKeyName = kvp.Key;
                                                }

                                                //4. change the search text to the column where the match is found, as that is the value the user will see
                                                recordToCompare.SearchFieldValue = recordToCompare.SearchFieldValueList.Find(matchedKVP => matchedKVP.Key.ToUpper().Equals(matchedKeyName.ToUpper())).Value;
                                            }
                                            return matchIsFound;
                                        }                                    
                                    );
                                if (found)
                                {
                                    matchedRecords.Add(recordToCompare);
                                }
                            }
                        }
                        // The second pass accepts substrings. Here the column key is compared with
                        // case, while the first pass ignored it.
                        foreach (var wordToCompare in wordsToCompare)
                        {
                            foreach (var recordToCompare in tempDataSource.Cast<IMultiColSearchLookUpDataItem>())
                            {
                                bool found =
                                    recordToCompare.SearchFieldValueList.Any(
                                        kvp =>
                                        {
                                            var matchIsFound = kvp.Value != null && kvp.Value.ToUpper().Contains(wordToCompare.ToUpper());
                                            if (matchIsFound)
                                            {
                                                if (matchedKeyName.Equals(string.Empty))
                                                {
                                                    matchedKeyName = kvp.Key;
                                                }


                                                recordToCompare.SearchFieldValue = recordToCompare.SearchFieldValueList.Find(matchedKVP => matchedKVP.Key.Equals(matchedKeyName)).Value;
                                            }
                                            return matchIsFound;
                                        }
                                    );
                                if (found)
                                {
                                    matchedRecords.Add(recordToCompare);
                                }
                            }
                        }
                    }
                    matchedDataSource = matchedRecords.Cast<IMultiColSearchLookUpDataItem>();

                }

                // isSeedData is false, so a result that arrives after focus left is committed.
                BindGrid(matchedDataSource, false);
            }
            catch
            {
                // The active record is cleared before the exception is passed on.
                mainComboGrid.ActiveRecord = null;
                throw;
            }
        }

        private IList<ILookUpDataItem> RemoveExludedItemsFromMatchedRecords(IList<ILookUpDataItem> listToInspect)
        {
            IList<ILookUpDataItem> exludedItemsInMatchedList = new List<ILookUpDataItem>();
            if (ExcludeItems != null)
            {
                foreach (var item in ExcludeItems)
                {
                    foreach (var innerItem in listToInspect)
                    {
                        // Items are matched by ID. They are collected first and removed
                        // afterwards, so the list is not changed while it is being read.
                        if (innerItem.ID.Equals(item.ID))
                        {
                            exludedItemsInMatchedList.Add(innerItem);
                        }
                    }
                }
                foreach (ILookUpDataItem dataItem in exludedItemsInMatchedList)
                {
                    ILookUpDataItem item = listToInspect.First(p => p.ID.Equals(dataItem.ID));
                    listToInspect.Remove(item);
                }
            }
            return listToInspect;
        }

        /// <summary>
        /// Unregister the text box events.
        /// </summary>
        private void UnRegisterTextBoxEvents()
        {
            if (mainComboTextBox != null)
            {
                mainComboTextBox.TextChanged -= mainComboTextBox_TextChanged;
                mainComboTextBox.GotMouseCapture -= mainComboTextBox_GotMouseCapture;
                mainComboTextBox.MouseDoubleClick -= mainComboTextBox_MouseDoubleClick;
                mainComboTextBox.LostKeyboardFocus -= mainComboTextBox_LostKeyboardFocus;
                mainComboTextBox.KeyDown -= mainComboTextBox_KeyDown;
            }
        }
        /// <summary>
        /// Validation callback for the combo. Always reports the value as invalid.
        /// </summary>
        /// <param name="strErrCode">Custom Error Code as set by the user.</param>        
        /// <returns>true or false depending on the success of the validation</returns>
        private bool ValidateTheCombo(string strErrCode)
        {
            return false;
        }

        /// <summary>
        ///  Default validation callback for this drop down. Always reports the value as invalid.
        /// </summary>
        /// <param name="s">String to validate.To be passed Text property of this control.</param>
        /// <returns>Returns true or false depending on the success of the validation</returns>
        private bool ValidateThisDropDown(string s)
        {
            return false;
        }

        #endregion

        #region Timer Methods
        /// <summary>
        /// This is a event handler for the timer once the timer is fired.
        /// Purpose: 
        /// 1. Is to notify any listeners that subscribed to this control's event OnRemoteSearchExecuted when Timer is fired.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Arguments of the event.</param>
        private void _timer_Tick(object sender, EventArgs e)
        {
            if (OnRemoteSearchExecuted != null)
            {
                // The remote search is skipped while the text starts an excluded item's display
                // name. The timer stays enabled, so the check runs again on the next tick.
                if (ExcludeItems != null)
                {
                    foreach (ILookUpDataItem item in ExcludeItems)
                    {
                        if (item.DisplayName.ToLower().Trim().StartsWith(mainCombo.Text.ToLower().Trim()))
                        {
                            return;
                        }
                    }
                }
                OnRemoteSearchExecuted(this, new EventArgs());
                // One search is raised per burst of typing. The next typed key starts the timer
                // again.
                _timer.IsEnabled = false;
            }
        }
        #endregion

        #region Grid Persistence

        private LPD GetGridChangedColumnSizes()
        {
            // A fresh LPD is built from FieldLayouts[0] on every call, which must exist. An entry
            // already added under the same N has its W overwritten instead of being added again.
            LPD currentFieldSetting = new LPD{LPFS = new List<FS>()};
            var gridFields = new List<FS>();
            // Stores the resolved width and the visibility of every field, including the hidden ID
            // field.
            foreach (FS newField in (from f in mainComboGrid.FieldLayouts[0].Fields
                                       select new FS(f.Name, f.CellWidthResolved, f.Visibility)).ToList())
            {
                FS oldField = (from f in currentFieldSetting.LPFS where f.N.Equals(newField.N) select f).FirstOrDefault();
                if (oldField != null)
                {
                    oldField.W = newField.W;
                }
                else
                {
                    currentFieldSetting.LPFS.Add(newField);
                }
            }
            return currentFieldSetting;
        }
        private void LoadGridColumnSizesWithPersistenceData(LPD fieldSettings)
        {
            foreach (var field in mainComboGrid.FieldLayouts[0].Fields)
            {
                // Fields with no persisted entry of the same N keep their current width.
                FS persistedField = ((fieldSettings.LPFS.Find((FS a) => { return a.N.Equals(field.Name); })));
                if (persistedField != null)
                {
                    field.Width = new FieldLength(persistedField.W);
                }
            }
         }

        #endregion
    }
}
