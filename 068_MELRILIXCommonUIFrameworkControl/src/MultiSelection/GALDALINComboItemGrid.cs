using System;
using System.Collections.Generic;
using Infragistics.Windows.DataPresenter;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    /// <summary>
    /// Infragistics WPF XamDataGrid-derived component that hosts a column 
    /// of checkboxes, used to house the items displayed in the 
    /// GALDALINMultiColumnComboEditor.
    /// </summary>
    public class GALDALINComboItemGrid : GALDALINDataGrid
    {
        #region Public Members

        /// <summary>
        /// This property is set when any layouts take place
        /// </summary>
        public string SelectedValue = "";

        /// <summary>
        /// Gets or sets whether the MultiColumnCombo is being used as a single-select. When this user control is marked as SingleSelect, 
        /// only one selection can be made at any given time.
        /// </summary>
        public bool IsSingleSelectionOnly { get; set; }

        /// <summary>
        /// This event is raised when a combo grid item is included or excluded from the selection list
        /// </summary>
        public event ComboGridItemIncluded OnComboGridItemIncluded;

        /// <summary>
        /// This event is raised when Tab key is pressed when focus is on the datagrid
        /// </summary>
        public event EventHandler OnTabPressedEvent;
        #endregion

        #region EventRaisers

        /// <summary>
        /// Method for overriding the OnLostFocus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(System.Windows.RoutedEventArgs e)
        {
            base.OnLostFocus(e);
        }

        /// <summary>
        /// method for overriding the OnPreviewKeyDown, this helps on raising the OnTabPreddEvent when tab is pressed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Tab is reported after the base handling, and e.Handled is left alone, so normal Tab
            // focus movement still happens alongside the event.
            base.OnPreviewKeyDown(e);

            if (e.Key == System.Windows.Input.Key.Tab)
            {
                if (this.OnTabPressedEvent != null)
                    this.OnTabPressedEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// This API would be invoked whenever the keys are pressed while control is on focus.
        /// to change the item to includes selected, when Space is pressed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Shift+F10 opens the context menu only when the grid has records. The other keys are
            // handled only when Shift is not the sole modifier held.
            if (System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Shift)
            {
                if (e.Key == System.Windows.Input.Key.F10 && this.Records != null && this.Records.Count > 0 && this.ContextMenu != null)
                {
                    this.ContextMenu.IsOpen = true;
                }
            }
            else
            {
                if (e.Key == System.Windows.Input.Key.Down)
                {
                    base.OnKeyDown(e);
                    // Marking Down as handled stops it routing any further once the grid has
                    // processed it.
                    e.Handled = true;
                }
                else if (e.Key == System.Windows.Input.Key.Space && this.ActiveRecord != null)
                {
                    // Space on key down flips the record's row selection. The checkbox inclusion
                    // is toggled separately on key up, through SelectRecord.
                    this.ActiveRecord.IsSelected = !this.ActiveRecord.IsSelected;
                }
            }
        }

        /// <summary>
        /// This API would be invoked whenever the keys Space bar is pressed while control is on focus and released.
        /// This is done so to make the spacebar toggle selection behaviour whenever focus is on grid
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // Toggles IsIncluded for the active record on release and raises
            // OnComboGridItemIncluded.
            if (e.Key == System.Windows.Input.Key.Space)
                this.SelectRecord();
        }

        #endregion

        #region Public and Interop methods

        /// <summary>
        /// This API will be invoked when record needs to be selected from outside, normally this API would 
        /// internally called from the OnKeyDown when state needs change
        /// </summary>
        public void SelectRecord()
        {
            // Shorthand for a selection that also updates the UI, with isNavigationOnly false.
            SelectRecord(false);
        }

        /// <summary>
        /// This API will be invoked when record needs to be selected from outside, normally this API would 
        /// internally called from the OnKeyDown when state needs change
        /// </summary>
        public void SelectRecord(bool isNavigationOnly)
        {
            // Check to ensure whenever the record selection has been initiated from outside.
            if (this.ActiveRecord != null && this.ActiveRecord is DataRecord)
            {
                DataRecord currentRecord = this.ActiveRecord as DataRecord;
                ILookUpDataItem comboGridItem = currentRecord.DataItem as ILookUpDataItem;
                if (comboGridItem != null)
                {
                    // In single-select mode every item is cleared first, which also empties
                    // SelectedValue. The active item is then always included, so selecting an
                    // included item again keeps it included. The event is raised only for this
                    // item, not for the ones cleared.
                    if (this.IsSingleSelectionOnly)
                    {
                        this.SelectAllClearAllSelections(true);
                        comboGridItem.IsIncluded = true;
                    }
                    else
                        // Toggle the selection state
                        comboGridItem.IsIncluded = !comboGridItem.IsIncluded;

                    if (OnComboGridItemIncluded != null)
                        OnComboGridItemIncluded(this, new MultiSelectedItemEventArgs(comboGridItem, isNavigationOnly));
                }
            }
        }

        /// <summary>
        /// This API will be invoked when record needs to be selected from outside, normally this API would 
        /// internally called from the OnKeyDown when state needs change
        /// </summary>
        public void SelectRecord(Record activeRecord)
        {
            // Check to ensure whenever the record selection has been initiated from outside.
            if (activeRecord != null && activeRecord is DataRecord)
            {
                // Same rules as SelectRecord(bool), but for the given record. The event always
                // reports isNavigationOnly as false, and ActiveRecord is not changed.
                DataRecord currentRecord = activeRecord as DataRecord;
                ILookUpDataItem comboGridItem = currentRecord.DataItem as ILookUpDataItem;
                if (comboGridItem != null)
                {
                    if (this.IsSingleSelectionOnly)
                    {
                        this.SelectAllClearAllSelections(true);
                        comboGridItem.IsIncluded = true;
                    }
                    else
                        // Toggle the selection state
                        comboGridItem.IsIncluded = !comboGridItem.IsIncluded;

                    if (OnComboGridItemIncluded != null)
                        OnComboGridItemIncluded(this, new MultiSelectedItemEventArgs(comboGridItem, false));
                }
            }
        }

        /// <summary>
        /// Returns SelectedValue, which starts empty and is reset to empty by
        /// SelectAllClearAllSelections(true).
        /// </summary>
        public override string ToString()
        {
            return this.SelectedValue;
        }

        /// <summary>
        /// This API will be invoked when the single selection grid needs to be checked, when there is strict matching for the display name 
        /// with the typed text. In such case, the row needs to be selected (clicked).
        /// </summary>
        public void SelectRowItemMatchingPartialText()
        {
            // Toggles the item without regard to IsSingleSelectionOnly and without clearing other
            // items.
            Record activeRecord = this.ActiveRecord;
            if (activeRecord != null)
            {
                if (activeRecord is DataRecord)
                {
                    DataRecord currentRecord = activeRecord as DataRecord;
                    if (currentRecord.DataItem is ILookUpDataItem)
                    {
                        (currentRecord.DataItem as ILookUpDataItem).IsIncluded = !(currentRecord.DataItem as ILookUpDataItem).IsIncluded;

                        if (OnComboGridItemIncluded != null)
                            OnComboGridItemIncluded(this, new MultiSelectedItemEventArgs(currentRecord.DataItem as ILookUpDataItem, false));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the modified data source items
        /// </summary>
        /// <returns></returns>
        public List<ILookUpDataItem> GetModifiedDataSource()
        {
            // Returns a new list of the included items in record order. The list is empty when
            // nothing is included.
            List<ILookUpDataItem> selectedDataSource = new List<ILookUpDataItem>();
            foreach (Record record in this.Records)
            {
                if (record != null)
                {
                    if (record is DataRecord)
                    {
                        DataRecord comboRecord = record as DataRecord;
                        if (comboRecord.DataItem is ILookUpDataItem)
                        {
                            ILookUpDataItem dataItemExtended = comboRecord.DataItem as ILookUpDataItem;

                            if (dataItemExtended.IsIncluded)
                                selectedDataSource.Add(dataItemExtended);
                        }
                    }
                }
            }

            return selectedDataSource;
        }

        /// <summary>
        /// Includes every record whose trimmed display name appears anywhere in the delimited text,
        /// ignoring case, and excludes the rest. Matching is by substring, so with the text
        /// "Redwood, Blue" an item named "Red" is included as well. A null or empty text leaves all
        /// items unchanged. No events are raised.
        /// </summary>
        public void SelectDeselectRowItemsMatchingDelimitedText(string delimitedText)
        {
            foreach (Record record in this.Records)
            {
                if (record != null)
                {
                    if (record is DataRecord)
                    {
                        DataRecord currentRecord = record as DataRecord;
                        if (currentRecord.DataItem is ILookUpDataItem)
                        {
                            string recordDisplayName = (currentRecord.DataItem as ILookUpDataItem).DisplayName;

                            if (!string.IsNullOrEmpty(delimitedText))
                            {
                                if (delimitedText.Trim().ToUpperInvariant().Contains(recordDisplayName.Trim().ToUpperInvariant()))
                                    (currentRecord.DataItem as ILookUpDataItem).IsIncluded = true;
                                else
                                    (currentRecord.DataItem as ILookUpDataItem).IsIncluded = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This APi would be used when all the selections in the grid needs to be deselected, and sets the 
        /// associated insides state
        /// </summary>
        /// <param name="isClearedFlag"></param>
        public void SelectAllClearAllSelections(bool isClearedFlag)
        {
            // A true flag excludes every item and a false flag includes every item; only true
            // clears SelectedValue. No OnComboGridItemIncluded event is raised for these changes,
            // but each IsIncluded assignment raises PropertyChanged.
            foreach (Record record in this.Records)
            {
                if (record != null)
                {
                    if (record is DataRecord)
                    {
                        DataRecord currentRecord = record as DataRecord;
                        if (currentRecord.DataItem is ILookUpDataItem)
                            (currentRecord.DataItem as ILookUpDataItem).IsIncluded = !isClearedFlag;
                    }
                }
            }

            // On setting the seleciton the selected value insides needs to be clear.
            if (isClearedFlag)
                this.SelectedValue = string.Empty;
        }

        /// <summary>
        /// Matches on ID.Equals, so boxed keys must be of the same type: an int 5 does not equal a
        /// long 5. Returns the record Index of the first match, or -1 for a null item, no records
        /// or no match.
        /// </summary>
        public int GetSelectedItemIndex(ILookUpDataItem item)
        {
            int index = -1;
            if (item == null)
                return index;

            if (this.Records != null && this.Records.Count > 0)
            {
                foreach (Record record in this.Records)
                {
                    if (record != null)
                    {
                        if (record is DataRecord)
                        {
                            DataRecord currentRecord = record as DataRecord;
                            if (currentRecord.DataItem is ILookUpDataItem && (currentRecord.DataItem as ILookUpDataItem).ID.Equals(item.ID))
                            {
                                index = currentRecord.Index;
                                break;
                            }
                        }
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// returns the index of the item with the specified id
        /// </summary>
        /// <param name="paramID"></param>
        /// <returns></returns>
        public int GetSelectedIndexOfItem(string paramID)
        {
            // Compares ID.ToString() with paramID ignoring case, so "abc" finds an item whose ID
            // is "ABC". Returns -1 when nothing matches.
            int index = -1;
            if (this.Records != null && this.Records.Count > 0)
            {
                foreach (Record record in this.Records)
                {
                    if (record != null)
                    {
                        if (record is DataRecord)
                        {
                            DataRecord currentRecord = record as DataRecord;
                            if (currentRecord.DataItem is ILookUpDataItem && (currentRecord.DataItem as ILookUpDataItem).ID.ToString().ToUpperInvariant().Equals(paramID.ToUpperInvariant()))
                            {
                                index = currentRecord.Index;
                                break;
                            }
                        }
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Uses the same case-insensitive string match as GetSelectedIndexOfItem and returns the
        /// item itself, or null when nothing matches.
        /// </summary>
        public ILookUpDataItem GetSelectedItemForId(string paramID)
        {
            ILookUpDataItem item = null;
            if (this.Records != null && this.Records.Count > 0)
            {
                foreach (Record record in this.Records)
                {
                    if (record != null)
                    {
                        if (record is DataRecord)
                        {
                            DataRecord currentRecord = record as DataRecord;
                            if (currentRecord.DataItem is ILookUpDataItem)
                            {
                                ILookUpDataItem lookUpItem = currentRecord.DataItem as ILookUpDataItem;
                                if (lookUpItem.ID.ToString().ToUpperInvariant().Equals(paramID.ToUpperInvariant()))
                                {
                                    item = lookUpItem;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return item;
        }

        /// <summary>
        /// This asgin supports the feature of the setting of the item arbitrarily
        /// </summary>
        /// <param name="index"></param>
        public void SetSelectedItemAtIndex(int index)
        {
            // Goes through SetSelectedItems with the item's ID, so all other items are cleared and
            // the event is raised. If no record has this index, nothing changes, not even the
            // clearing.
            if (this.Records != null && this.Records.Count > 0)
            {
                foreach (Record record in this.Records)
                {
                    if (record != null)
                    {
                        if (record is DataRecord)
                        {
                            DataRecord currentRecord = record as DataRecord;

                            // check whether we are iterating on the index
                            if (currentRecord.Index.Equals(index))
                            {
                                // if it is not null and it is not a the END_ROW marker record
                                if (currentRecord.DataItem is ILookUpDataItem)
                                {
                                    ILookUpDataItem sel = currentRecord.DataItem as ILookUpDataItem;

                                    List<object> keyList = new List<object>();
                                    keyList.Add(sel.ID);
                                    this.SetSelectedItems(keyList);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This APi is used to select the items based on the keys list passed.
        /// </summary>
        /// <param name="keyList"></param>
        public void SetSelectedItems(List<object> keyList)
        {
            // Clearing first makes the key list the complete new selection, so an empty list
            // leaves nothing included.
            this.SelectAllClearAllSelections(true);
            foreach (Object id in keyList)
            {
                foreach (Record record in this.Records)
                {
                    if (record != null)
                    {
                        if (record is DataRecord)
                        {
                            DataRecord currentRecord = record as DataRecord;
                            if (currentRecord.DataItem is ILookUpDataItem)
                            {
                                ILookUpDataItem selectedItem = currentRecord.DataItem as ILookUpDataItem;

                                // Keys are compared with Equals, so they must match the ID's
                                // runtime type. Only the first matching record is included for
                                // each key. ActiveRecord ends on the last matched key, and a key
                                // repeated in the list raises the event again for the same item.
                                if (selectedItem.ID.Equals(id))
                                {
                                    selectedItem.IsIncluded = true;
                                    this.ActiveRecord = currentRecord as Record;

                                    if (OnComboGridItemIncluded != null)
                                        OnComboGridItemIncluded(this, new MultiSelectedItemEventArgs(selectedItem, false));

                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
