using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    public partial class MultiSelectDropdown
    {
        public delegate void DropDownLoaded(object sender, EventArgs e);
        public delegate void ItemSelectedDelegate(object sender, MultiSelectedItemEventArgs args);
        public delegate void ComplexLookupSearch(string searchString);
        public delegate void SelectedItemsChangedDelegate(object sender, MultiSelectedItemEventArgs e);
        public delegate string FormatDisplayNameDelegate(FormatDisplayNameEventArgs args);
        public delegate IList<ILookUpDataItem> CustomComparisonDelegate(object sender, CustomComparisonDelegateEventArgs e);

        public Func<IList, IList> ArrangeExactMatchedRecordsOnTop;
        public CustomComparisonDelegate OnCustomComparisonDelegate;
        public FormatDisplayNameDelegate OnFormatDisplayName;
        #region Event Handlers
        /// <summary>
        /// This checkbox event handler checks, if there is any changes in the selected ilookups and then set the combo content with 
        /// the same.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">Routed args of event</param>        
        private void chbxInclude_Click(object sender, RoutedEventArgs e)
        {
            mainCombo.Text = GetDelimitedValues();
            // When no item is included, the grid goes back to the full seed list with nothing checked.
            if (mainComboGrid.GetModifiedDataSource().Count == 0)
            {
                BindGrid(ComboGridDataSource, true);
                mainComboGrid.SelectAllClearAllSelections(true);
            }
        }

        /// <summary>
        /// This combo dropdown closed event handler checks if the typed text differs from the current text and then 
        /// selects the active record.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">Event args</param>
        private void mainCombo_DropDownClosed(object sender, EventArgs e)
        {
            // SetFocusOnGrid detaches this handler while the grid has focus. It is removed first
            // so that closing twice never attaches it twice.
            mainCombo.PreviewKeyUp -= mainCombo_PreviewKeyUp;
            mainCombo.PreviewKeyUp += mainCombo_PreviewKeyUp;
            // Commits only when the typed text differs from the committed Text and focus is still
            // in the control.
            if (!string.IsNullOrEmpty(mainCombo.Text) && !string.IsNullOrEmpty(Text) && mainCombo.Text != Text && !_isFocusMovedOut)
            {
                // This is a one-shot flag set by the include handler. It stops a second commit,
                // and a second round of events, for a selection that was already raised.
                if (isSelectedItemFired)
                {
                    isSelectedItemFired = false;
                }
                else
                {
                    SetSelectedRecord(true);
                }
            }

            // An empty box is refilled with the committed text.
            if (string.IsNullOrEmpty(mainCombo.Text) && !string.IsNullOrEmpty(Text))
            {
                mainCombo.Text = Text;
            }

            //Select the text in the GridInternalTextBox control.
            // This is required as we have overriden the Lostfocus behaviour.
            if (mainComboTextBox != null)
            {
                mainComboTextBox.SelectAll();
            }
        }

        /// <summary>
        /// This combo dropdown opened event handler takes over the selected text of the text box as the current text.
        /// </summary>
        private void mainCombo_DropDownOpened(object sender, EventArgs e)
        {
            // Selected text in the box becomes the committed Text when the list opens.
            if (mainComboTextBox != null && !string.IsNullOrEmpty(mainComboTextBox.SelectedText))
            {
                Text = mainComboTextBox.SelectedText;
            }

            if (string.IsNullOrEmpty(mainCombo.Text) && !string.IsNullOrEmpty(Text))
            {
                mainCombo.Text = Text;
            }

            ClearPromptText();
        }

        private void mainCombo_GotFocus(object sender, RoutedEventArgs e)
        {
            if (_isFocusMovedOut)
            {
                _isFocusMovedOut = false;
            }

            // The template may only now be applied. The text box is looked up again, and its
            // handlers are attached only once.
            SetUnderlyingComboTextBox();

            if (mainComboTextBox != null && mainComboTextBox.IsFocused)
            {
                if (SelectedItem != null && SelectedItem.SearchFieldValue != null)
                {
                    // While editing, the box shows the search value of the selection rather than
                    // its display name.
                    mainComboTextBox.Text = SelectedItem.SearchFieldValue;
                }
                mainComboTextBox.SelectAll();
            }
        }


        private void mainCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Text = mainCombo.Text;
        }

        /// <summary>
        /// The key up event of type KeyEventArgs for mainComboGrid is handled here. All navigation
        /// operations and selecting an item in the grid will result to changes occuring in this event.
        /// </summary>
        /// <param name="sender">sender that the event is raised on</param>
        /// <param name="e">Event arguments e.g. "Key Pressed"</param>
        private void mainCombo_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Only the keys accepted by AlphaNumericOrCertainModifierKeys are processed here.
            if (IgnoreKeys(e))
            {
                return;
            }

            if (e.Key.Equals(Key.Return))
            {
                _fetchDataFlag = false;
                
                if (IsAutoCompleteEnabled && EnableAutoCompleteOnEnterKey)
                {
                    // This is true whenever the box holds any text, or when Text differs from the
                    // box.
                    if (!this.Text.Trim().Equals(this.mainComboTextBox.Text.Trim()) || !string.IsNullOrEmpty(this.mainComboTextBox.Text))
                    {
                        _isRecordSelectedFlg = true;
                        SetSelectedRecord(false); 
                        mainComboTextBox.Focus();
                        mainComboTextBox.SelectAll();
                    }
                }
            }


            if (e.Key.Equals(Key.Escape))
            {
                _fetchDataFlag = false;
                SetLastSelectedRecordOnEscapeKey();
            }

            // Compared by name, so Key.Back and Key.Delete are the keys meant.
            if (e.Key.ToString().Equals("Back") || e.Key.ToString().Equals("Delete"))
            {
                //When the user hits Back key, we do not make any changes to the grid, instead we just hold the data and navigate the active 
                //cell. So any changes we do to the caret position are lost during rebinding of the grid.
                //So we are preemptively storing the Caret position and then restore it back later.
                var i = mainComboTextBox.CaretIndex;
                _fetchDataFlag = true;
                Text = mainCombo.Text;
                #region Section for checking Back and Delete keys.

                //Resetting the grid on back key.
                if (string.IsNullOrEmpty(mainCombo.Text))
                {
                    BindGrid(ComboGridDataSource, true);
                    mainComboGrid.SelectAllClearAllSelections(true);
                    if (_isRecordSelectedFlg == true)
                    {
                        _isRecordSelectedFlg = false;
                    }
                    ClearSelectedItemState();
                    _previousSelectedRecord = null;
                    return;
                }

                if (IsAutoCompleteEnabled)
                {
                    // Back with at least MinimumCharactersTyped trimmed characters starts the
                    // timer directly. Otherwise the timer starts only if the length check in
                    // EnableDisableTimer passes.
                    if (e.Key.ToString().Equals("Back") && !string.IsNullOrEmpty(mainCombo.Text.Trim()) &&
                        mainCombo.Text.Trim().Length >= _minCharactersTyped)
                    {
                        EnableDisableTimer(true);
                    }
                    else
                    {
                        EnableDisableTimer(false);
                    }
                    ExpandCollapseDropdown(true);
                    // The true argument widens the search source so that deleted characters bring
                    // back records that earlier filtering removed.
                    HighLightRowWithMatchedText(true);

                    if (_isRecordSelectedFlg && EnterKeyTraversal.GetIsEnabled(this))
                    {
                        _isRecordSelectedFlg = false; 
                    }

                    // The caret saved above is put back because rebinding the grid moves it.
                    mainComboTextBox.SelectionStart = i;
                }

                #endregion
                return;
            }

            else if ((e.SystemKey.ToString().Equals("Down") && e.KeyboardDevice.Modifiers == ModifierKeys.Alt) || e.Key == Key.Down
                     || e.Key == Key.Up)
            {
                //While navigating using the behaviours down key, we should enable the autofetch data behaviour to bind the new data
                //depending upon the selected record.
                _fetchDataFlag = true;
                #region Section for opening the drop down and moving the focus

                // The first Up, Down or Alt+Down only opens the list.
                if (!mainCombo.IsDropDownOpen)
                {
                    mainCombo.IsDropDownOpen = true;
                }
                else if (e.SystemKey.ToString().Equals("Down") && e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
                {
                    mainComboTextBox.Focus();
                }
                else
                {
                    SetFocusOnGrid();
                    if (mainComboGrid != null && mainComboGrid.ActiveRecord != null)
                    {
                        // On the first record, the key only navigates. The selection is not
                        // committed.
                        if (mainComboGrid.ActiveRecord.Index.Equals(0))
                        {
                            SetSelectedRecord(false, true);
                        }
                    }
                }

                #endregion
                e.Handled = true; //Dont hand this keypress down the line. 
                return;
            }

            else if (!e.Key.Equals(Key.Tab) && _fetchDataFlag && !_isSelectAll && IsAutoCompleteEnabled)
            {
                if (_isFocusMovedOut)
                {
                    _isFocusMovedOut = false;
                }
                #region Adding some more text by user

                Text = mainCombo.Text;
                // Passing false means the timer starts only when the trimmed text has at least
                // MinimumCharactersTyped characters.
                EnableDisableTimer(false);
                ExpandCollapseDropdown(true);
                _isRecordSelectedFlg = false;
                HighLightRowWithMatchedText(false);
                // int.MaxValue puts the caret after the last character.
                mainComboTextBox.SelectionStart = int.MaxValue;
                #endregion
            }
            _isSelectAll = false;
            if (!_fetchDataFlag)
            {
                _fetchDataFlag = true;
            }

        }

        private void mainComboGrid_ColumnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Saves on every size change, under the key of the service.
            if (LookupPersistenceService != null)
            {
                var gridSettings = GetGridChangedColumnSizes();
                LookupPersistenceService.Save(LookupPersistenceService.Key, gridSettings);
            }
        }

        /// <summary>
        /// This event handler on the comboGridView control listens for an Include update, sets the selected ID and raises
        /// the item selection events to the client applications.
        /// </summary>
        private void mainComboGrid_OnComboGridItemIncluded(object sender, MultiSelectedItemEventArgs e)
        {
            // The text is rebuilt from the included items before anything else, so the box matches
            // the check boxes even when no event is raised.
            mainCombo.Text = GetDelimitedValues();
            if (!e.IsNavigationOnly && e != null)
            {
                if (e.SelectedDataItem != null || e.SelectedDataItemExtended != null)
                {
                    if (e.SelectedDataItem != null)
                    {
                        var mutliSelectDropDownSelection = e.SelectedDataItem;
                        SelectedID = mutliSelectDropDownSelection.ID.ToString();
                        // Inserts the item into ComboGridDataSource if it is missing, so Escape
                        // and rebinding can find it again.
                        SetUnSavedItem(mutliSelectDropDownSelection);

                        // Picking the same item again raises nothing unless
                        // RaiseItemSelectionEventsForSameItem is set.
                        if (_previousSelectedRecord != null &&
                            ((_previousSelectedRecord as DataRecord).DataItem as GALDALINComboItemGridDataItem).ID.Equals(mutliSelectDropDownSelection.ID)
                            && !RaiseItemSelectionEventsForSameItem)
                        {
                            return;
                        }

                        // OnItemSelected always fires before SelectedItemsChanged.
                        if (OnItemSelected != null)
                        {
                            OnItemSelected(this, new MultiSelectedItemEventArgs(mutliSelectDropDownSelection, e.IsNavigationOnly));
                        }
                        if (SelectedItemsChanged != null)
                        {
                            SelectedItemsChanged(this, new MultiSelectedItemEventArgs(mutliSelectDropDownSelection, e.IsNavigationOnly));

                        }

                        // Marks the selection as raised so that the next DropDownClosed does not
                        // commit it again.
                        if (RaiseItemSelectionEventsForSameItem && !isSelectedItemFired)
                        {
                            isSelectedItemFired = true;
                        }
                    }
                    else if (e.SelectedDataItemExtended != null)
                    {
                        var mutliSelectDropDownSelection = e.SelectedDataItemExtended;
                        SelectedID = mutliSelectDropDownSelection.ID.ToString();
                        SetUnSavedItem(mutliSelectDropDownSelection);

                        if (_previousSelectedRecord != null &&
                            ((_previousSelectedRecord as DataRecord).DataItem as ILookUpDataItem).ID.Equals(mutliSelectDropDownSelection.ID)
                            && !RaiseItemSelectionEventsForSameItem)
                        {
                            return;
                        }

                        if (OnItemSelected != null)
                        {
                            OnItemSelected(this, new MultiSelectedItemEventArgs(mutliSelectDropDownSelection, e.IsNavigationOnly));
                        }
                        if (SelectedItemsChanged != null)
                        {
                            SelectedItemsChanged(this, new MultiSelectedItemEventArgs(mutliSelectDropDownSelection, e.IsNavigationOnly));

                        }

                        if (RaiseItemSelectionEventsForSameItem && !isSelectedItemFired)
                        {
                            isSelectedItemFired = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tab inside the grid commits the active record and closes the list.
        /// </summary>
        private void mainComboGrid_OnTabPressedEvent(object sender, EventArgs e)
        {
            _isRecordSelectedFlg = true;
            SetSelectedRecord(true);
        }

        /// <summary>
        /// This key down event handler on the comboGridView control confirms the selection of the current item on Enter
        /// and shows the display name of the selected item on Tab.
        /// </summary>
        private void mainComboGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                // Only with EnterKeyTraversal enabled does Enter commit here and move on to the
                // next control. Marking the key handled keeps it from the grid.
                if (EnterKeyTraversal.GetIsEnabled(this))
                {
                    e.Handled = true;
                    _isRecordSelectedFlg = true;
                    SetSelectedRecord(true);
                    mainComboTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
            // Tab shows the display name, formatted by OnFormatDisplayName when one is set.
            if (e.Key.Equals(Key.Tab))
            {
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

        private void mainComboGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Keeps keyboard focus in the text box while the user clicks in the grid.
            if (mainComboTextBox != null)
            {
                mainComboTextBox.Focus();
            }
        }

        /// <summary>
        /// This EventHandler handles selection of record with a single mouse click.
        /// </summary>
        private void mainComboGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A SizeWE cursor means a column is being resized. The list stays open and nothing is
            // selected.
            if (sender is GALDALINDataGrid && ((mainComboGrid.Cursor != null) && mainComboGrid.Cursor.Equals(System.Windows.Input.Cursors.SizeWE)))
            {
                if ((mainCombo != null) && !mainCombo.IsDropDownOpen)
                {
                    mainCombo.IsDropDownOpen = true;
                }
                return;
            }

            // Clicks on scroll bar buttons and thumbs, identified by their ToString text, do not
            // select.
            if (e.OriginalSource != null && e.OriginalSource.ToString() != null && !e.OriginalSource.ToString().Equals("System.Windows.Controls.Primitives.RepeatButton") && !e.OriginalSource.ToString().Equals("System.Windows.Controls.Primitives.Thumb"))
            {
                    SetSelectedRecord(true);
                    _isRecordSelectedFlg = true;
            }
           
            if (mainComboTextBox != null)
            {
                mainComboTextBox.Focus();
            }
        }

        /// <summary>
        /// This EventHandler handles the active record change in the grid.
        /// </summary>        
        private void mainComboGrid_RecordActivated(object sender, RecordActivatedEventArgs e)
        {
            // Fires for keyboard moves inside the grid while the list is open. It is
            // navigation-only, so _previousSelectedRecord keeps the last committed record.
            if (mainComboTextBox != null && !mainComboTextBox.IsFocused && mainCombo.IsDropDownOpen)
            {
                SetSelectedRecord(false, true);
            }
        }

        private void mainComboTextBox_GotMouseCapture(object sender, MouseEventArgs e)
        {
            ClearPromptText();
            // Clicking into the box moves focus there if it was not focused already.
            if (!mainComboTextBox.IsFocused)
            {
                mainComboTextBox.Focus();
            }
        }

        /// <summary>
        /// This key down event handler listens for a TAB key after which it moves the focus out of the textbox.
        /// </summary>
        private void mainComboTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            ClearPromptText();
            if (e.Key.Equals(Key.Tab))
            {
                mainCombo.IsDropDownOpen = false;
                // Text together with a bound source means matches exist, because BindGrid sets an
                // empty result to null.
                if (MatchesExistForCurrentSearchString())
                {
                    SetLastSelectedRecord();
                    _isRecordSelectedFlg = true;
                }
                else
                {
                    // With no match, the configured default GUID becomes SelectedID, but only if a
                    // non-empty GUID is set and nothing is selected yet.
                    if (IsSetCustomListDefaultValue)
                    {
                        if (_defaultCustomFieldGuid != Guid.Empty)
                        {
                            if (SelectedItem == null)
                            {
                                SelectedID = _defaultCustomFieldGuid.ToString();
                            }
                        }
                    }
                }
            }
        }

        private void mainComboTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus moving into the grid still counts as inside the control, and a null NewFocus
            // is ignored.
            if (e.NewFocus != null && !e.NewFocus.Equals(mainComboGrid))
            {
                // Opening a context menu does not count as leaving.
                if (!(e.NewFocus is ContextMenu))
                {
                    _isFocusMovedOut = true;
                }

                if (!_isRecordSelectedFlg)
                {
                    if (MatchesExistForCurrentSearchString())
                    {
                        // With focus in a context menu, the typed text is dropped.
                        if (e.NewFocus != null && e.NewFocus is ContextMenu)
                        {
                            Text = mainCombo.Text = string.Empty;
                        }
                        else
                        {
                            // Commits only when the menu button is collapsed, or when it is
                            // visible with its context menu closed.
                            if ((btnContentMenu != null && btnContentMenu.Visibility == Visibility.Collapsed) ||
                                (btnContentMenu != null && btnContentMenu.Visibility == Visibility.Visible && btnContentMenu.ContextMenu != null &&
                                 (!btnContentMenu.ContextMenu.IsOpen)))
                            {
                                if (SetLastSelectedRecordOnLostFocus == true || EnterKeyTraversal.GetIsEnabled(this))
                                {
                                    SetLastSelectedRecord();
                                }
                            }
                        }
                    }
                }

                if (_isFocusMovedOut)
                {
                    // Any in-place error is cleared first; a consumer ValidateCallBack is kept.
                    ResetControlsForValidateInPlaceError();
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
                    else
                        if (!string.IsNullOrEmpty(Text))
                        {
                            // Short text (trimmed length up to MinimumCharactersTyped) asks the
                            // consumer for a remote search before leaving.
                            if (Text.Trim().Length <= _minCharactersTyped && OnRemoteSearchExecuted != null) { OnRemoteSearchExecuted(this, new EventArgs()); }
                            // A null source means the last search found nothing, so the typed text
                            // matches no item.
                            if (mainComboGrid.DataSource == null)
                            {
                                if (ValidateForInPlaceError)
                                {
                                    _callBackBeforeInPlaceError = this.ValidateCallBack;
                                    ShowInPlaceError();
                                }
                            }
                            else
                            {
                                //Make the last selected record as selected.
                                SelectRecordExplicit(true);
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

                    // Raised only when focus really left the control, never for moves into the
                    // grid or a context menu.
                    RaiseEvent(new RoutedEventArgs(LostFocusEvent, this));
                }

                // The prompt is not shown over an in-place error.
                if (SelectedItem == null && (!_isInPlaceError))
                {
                    if (Text == string.Empty || Text == null)
                    {
                        SetPromptText();
                    }
                }

                // Stops LostKeyboardFocus from bubbling past the text box. Consumers use the
                // LostFocus event above instead.
                e.Handled = true;
            }
        }

        /// <summary>
        /// This Dobule Click handler on the text box, selects the whole text in the text box.
        /// </summary>
        private void mainComboTextBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (mainComboTextBox != null)
            {
                mainComboTextBox.SelectAll();
            }
        }

        /// <summary>
        /// This text changed event handler on the text box clears the prompt text and resets the grid and the
        /// selection state when the text box is emptied.
        /// </summary>
        private void mainComboTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Clear the PromptText if the user sets some text, else Remove the grid selection.
            if (
                ((mainCombo.Text == null || mainCombo.Text.Trim().Equals(string.Empty)) &&
                 (PromptText == null || PromptText.Trim().Equals(string.Empty)))
                ||
                (mainCombo.Text == null || PromptText == null ||
                 !mainCombo.Text.Trim().ToLower().Equals(PromptText.Trim().ToLower())))
            {
                // Clears the prompt unless the box shows exactly the prompt, compared without case
                // and with spaces trimmed.
                _promptManager.ClearPromptText();
                if (string.IsNullOrEmpty(Text) && string.IsNullOrEmpty(mainCombo.Text))
                {
                    // Called with the empty Text to clear any row matches before the full list is
                    // rebound.
                    mainComboGrid.SelectDeselectRowItemsMatchingDelimitedText(Text);
                    BindGrid(ComboGridDataSource, true);
                    mainComboGrid.SelectAllClearAllSelections(true);
                }
            }

            //When the textbox is empty then reset the SelectionIndex and SelectedItem and SelectedID.
            if ((string.IsNullOrEmpty(Text) && string.IsNullOrEmpty(mainCombo.Text))
                ||
                (
                    string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(mainCombo.Text) && !string.IsNullOrEmpty(PromptText) && PromptText == mainCombo.Text
                )
                )
            {
                mainComboGrid.SelectAllClearAllSelections(true);
                if (SelectedIndex != -1)
                {
                    SelectedIndex = -1;
                }
                if (SelectedItem != null)
                {
                    // The setter ignores null, so the SelectedID assignment below does the
                    // clearing.
                    SelectedItem = null;
                }

                SelectedID = string.Empty;
            }
        }

        private void remoteSearchCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Allows the next typed keys to filter again after Return or Escape.
            _fetchDataFlag = true;

            //Invoke to let any calling program know that the search criteria has been entered into the grid.
            if (OnRemoteSearchExecuted != null)
            {
                OnRemoteSearchExecuted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Change the validation so that there are no validation errors now.
        /// </summary>
        private void ResetControlsForValidateInPlaceError()
        {
            // Sets aside whatever callback is set, so Validate passes and the error icon and state
            // are cleared. The callback is put back afterwards; the always-failing one of the
            // in-place error gives way to the consumer's callback that it replaced.
            var callBack = this.ValidateCallBack;
            this.ValidateCallBack = null;
            Validate();
            this.ValidateCallBack = callBack == (ValidateCallBack)ValidateThisDropDown ? _callBackBeforeInPlaceError : callBack;
        }

        /// <summary>
        /// The consumer's callback while ShowInPlaceError has it replaced.
        /// </summary>
        private ValidateCallBack _callBackBeforeInPlaceError;

        private void selectAllCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            mainComboTextBox.SelectAll();
            // The key-up of this same Ctrl+A counts as a letter key. The flag makes
            // mainCombo_PreviewKeyUp skip filtering for it.
            _isSelectAll = true;
        }
        #endregion
    }
}
