namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Infragistics.Controls.Editors;

    /// <summary>
    /// The LargeListsEventsHelper class captures and handles the events of the GALDALINMultiColumnComboEditorLargeLists
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "TODO: Review suppression.")]
    public class LargeListsEventsHelper : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Store the instance inside this class helper
        /// </summary>
        private GALDALINMultiColumnComboEditorLargeLists _LargeListsInstance;

        /// <summary>
        /// Mark if the Tab key is pressed
        /// </summary>
        private bool _isTabPressed;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LargeListsEventsHelper"/> class
        /// </summary>
        /// <param name="LargeListsControl">The control instance</param>
        public LargeListsEventsHelper(GALDALINMultiColumnComboEditorLargeLists LargeListsControl)
        {
            // If the instance is null throw an exception
            if (LargeListsControl == null)
            {
                // The constructor throws at once, so every handler can rely on the stored instance
                // being set.
                throw new ApplicationException("The parent small lists control cannot be null.");
            }

            // Save the instance
            this._LargeListsInstance = LargeListsControl;

            // Bind on the events
            this._LargeListsInstance.OnBindSeedDataCompleteCallback += this.DataCompleted;
            this._LargeListsInstance.OnUpdateSeedDataCompleteCallback += this.DataCompleted;
            this._LargeListsInstance.OnBindRemoteDataCompleteCallback += this.DataCompleted;
            this._LargeListsInstance.OnLocalSearchStartCallback += this.DataCompleted;
            this._LargeListsInstance.OnLocalSearchCompleteCallback += this.DataCompleted;

            // Control Loaded event
            this._LargeListsInstance.Loaded += this.Control_Loaded;

            // Drop down closed event binding
            this._LargeListsInstance.DropDownClosed += this._LargeListsInstance_DropDownClosed;

            // Preview key up event
            this._LargeListsInstance.PreviewKeyUp += this._LargeListsInstance_PreviewKeyUp;

            // Drop down opened event
            this._LargeListsInstance.DropDownOpened += this._LargeListsInstance_DropDownOpened;

            // Selected items collection changed event
            this._LargeListsInstance.SelectedItems.CollectionChanged += this.Control_SelectedItems_CollectionChanged;

            // SelectedItem has no CLR change event, so its changes are watched through the
            // dependency property descriptor.
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(GALDALINMultiColumnComboEditorLargeLists.SelectedItemProperty, typeof(GALDALINMultiColumnComboEditorLargeLists));
            if (dpd != null)
            {
                dpd.AddValueChanged(this._LargeListsInstance, new EventHandler(this._LargeListsInstance_SelectedItemChanged));
            }
        }

        /// <summary>
        /// Call back for Drop Down Opened event handler
        /// </summary>
        /// <param name="sender">Callback sender</param>
        /// <param name="e">Event arguments</param>
        private void _LargeListsInstance_DropDownOpened(object sender, EventArgs e)
        {
            if (sender is GALDALINMultiColumnComboEditorLargeLists)
            {
                var curentInstance = (GALDALINMultiColumnComboEditorLargeLists)sender;
                if (curentInstance != null && curentInstance._textBoxHelper != null)
                {
                    // Focus moves to the search text box on open, so typing goes straight into the
                    // filter.
                    curentInstance._textBoxHelper.SetFocus();
                }
            }
        }

        /// <summary>
        /// Call back for key up event handler
        /// </summary>
        /// <param name="sender">Callback sender</param>
        /// <param name="e">Key event arguments</param>
        private void _LargeListsInstance_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // if the event is for this control
            if (sender is GALDALINMultiColumnComboEditorLargeLists)
            {
                // cast to proper object instance
                var currentInstance = (GALDALINMultiColumnComboEditorLargeLists)sender;
                if (currentInstance != null)
                {
                    // if it is a down key
                    if (e.Key.Equals(Key.Down) || e.SystemKey.Equals(Key.Down))
                    {
                        // Open the drop down
                        this.OpenDropDown(currentInstance);
                    }

                    // if it is a space key
                    else if (e.Key.Equals(Key.Space))
                    {
                        // Get the focused element
                        ComboRow selectedComboRow = currentInstance.Items.FirstOrDefault(crow => crow.IsFocused);

                        // if it is not a null and the underlying data object is of bindable type
                        if (selectedComboRow != null && selectedComboRow.Data is IBindableItemLargeLists)
                        {
                            // Space toggles only the keyboard-focused row, and only when its data
                            // is a bindable item.
                            this.SelectItem(selectedComboRow, currentInstance);
                        }
                    }

                    // if it is a tab key
                    else if (e.Key.Equals(Key.Tab) && Keyboard.Modifiers == ModifierKeys.None)
                    {
                        // Closes the drop down
                        this._LargeListsInstance.SetFocusToTextBox();
                        // The order matters here. Focus goes to the text box first, so the
                        // traversal starts from inside this control and moves to the next control.
                        // The flag is set before closing so that the closed handler sees it and
                        // does not reopen the list.
                        this.SetFocusToNextItem();
                        this._isTabPressed = true;
                        this.CloseDropDown(this._LargeListsInstance);
                    }
                }
            }
        }

        #endregion

        #region private methods

        /// <summary>
        ///  This method is used to return the underlying data object of the selected row
        /// </summary>
        /// <returns>If the data object is of i_binditem interface then it returns the object else returns null</returns>
        public IBindableItemLargeLists GetSelectedRowDataItem()
        {
            // This returns null when no row has focus or when the focused row's data is not a
            // bindable item.
            ComboRow row = this._LargeListsInstance.Items.FirstOrDefault(crow => crow.IsFocused);

            if (row != null && row.Data is IBindableItemLargeLists)
            {
                return row.Data as IBindableItemLargeLists;
            }

            return null;
        }

        /// <summary>
        /// Call back for selected item changed event handler
        /// </summary>
        /// <param name="sender">Callback sender</param>
        /// <param name="e">Event arguments</param>
        private void _LargeListsInstance_SelectedItemChanged(object sender, EventArgs e)
        {
            // if the event is for this control
            if (sender is GALDALINMultiColumnComboEditorLargeLists)
            {
                // cast to proper object instance
                var currentInstance = (GALDALINMultiColumnComboEditorLargeLists)sender;
                ComboRow selectedComboRow = currentInstance.Items.FirstOrDefault(crow => crow.IsMouseOver);
                // A SelectedItem change while the list is open and the mouse is over a row is
                // treated as a click on that row, and the row's tick is toggled here.
                if (currentInstance.IsDropDownOpen && this.IsMouseClickedInsideACell(currentInstance) && selectedComboRow.Data is IBindableItemLargeLists)
                {
                    this.SelectItem(selectedComboRow, currentInstance);
                }
            }
        }

        /// <summary>
        /// Event handler for drop down closed event
        /// </summary>
        /// <param name="sender">Callback sender</param>
        /// <param name="e">Event arguments</param>
        private void _LargeListsInstance_DropDownClosed(object sender, EventArgs e)
        {
            // if the event is for this control
            if (sender is GALDALINMultiColumnComboEditorLargeLists)
            {
                // cast to proper object instance
                var currentInstance = (GALDALINMultiColumnComboEditorLargeLists)sender;

                // if focus lost from the edit text of combo and a right click drop down close then open the drop down again
                if (this._LargeListsInstance.IsFocused && this.IsMouseClickedInsideACell(currentInstance) && !this._isTabPressed)
                {
                    // When the list closes because of a click on a row while the control still has
                    // focus, it is reopened so that several entries can be ticked in one session.
                    // This is skipped after Tab so that Tab can leave the control.
                    this.OpenDropDown(currentInstance);

                    // Reset the variable
                    this._isTabPressed = false;
                    /*Open again*/
                }
                else
                {
                    // Reset the variable
                    this._isTabPressed = false;

                    /* if already the text was showing the edit text box we don;t change the way that string is shown*/
                    // Remove all the text
                    this._LargeListsInstance._textBoxHelper.SetText(string.Empty);

                    // Update the seed data
                    this._LargeListsInstance.RaiseEvent(this._LargeListsInstance.OnUpdateSeedData);

                    // if no item is selected then find any meta item and select it or find a item you can and select it, this is to fix a fail case #R111587
                    if (this._LargeListsInstance.SelectedItems.Count == 0)
                    {
                        // Check all the visible items
                        List<ComboRow> metaItemRowList = currentInstance.Items.Where(item => item.Data is IBindableItemLargeLists && (item.Data as IBindableItemLargeLists).IsMetaDataItem && (item.Data as IBindableItemLargeLists).MetaDataItemProperties != null && (item.Data as IBindableItemLargeLists).MetaDataItemProperties.IsSingleSelectableItem).ToList();

                        // if there is a meta item select it
                        if (metaItemRowList.Count > 0)
                        {
                            (metaItemRowList[0].Data as IBindableItemLargeLists).IsSelected = true;

                            // update the selected item
                            GALDALINMultiColumnComboEditorLargeLists.UpdateSelectedItems(metaItemRowList[0].Data as IBindableItemLargeLists, currentInstance);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to set the focus to next item
        /// </summary>
        public void SetFocusToNextItem()
        {
            // If the current focused item is a text box then move to next item using the traversal request
            var tRequest = new TraversalRequest(FocusNavigationDirection.Next);

            // Nothing moves when no element has keyboard focus or when the focused element is not
            // a UIElement.
            var currentFocused = Keyboard.FocusedElement as UIElement;
            if (currentFocused != null)
            {
                // Request focus to move to the next logical element
                currentFocused.MoveFocus(tRequest);
            }
        }

        /// <summary>
        /// Selects a particular row in the drop down
        /// </summary>
        /// <param name="row">The row which has to be selected</param>
        /// <param name="currentInstance">The drop down</param>
        private void SelectItem(ComboRow row, GALDALINMultiColumnComboEditorLargeLists currentInstance)
        {
            IBindableItemLargeLists item = row.Data as IBindableItemLargeLists;
            // This toggles the tick. A null state stays null, so an entry in the third state is
            // not changed by a click or by Space.
            item.IsSelected = item.IsSelected != null ? !item.IsSelected : null;

            // Update the selected items
            GALDALINMultiColumnComboEditorLargeLists.UpdateSelectedItems(item, currentInstance);
        }

        /// <summary>
        /// This method is used to Open Drop Down
        /// </summary>
        /// <param name="currentInstance">Combo Editor Instance</param>
        private void OpenDropDown(GALDALINMultiColumnComboEditorLargeLists currentInstance)
        {
            // If drop down is not open, then open the drop down
            if (!currentInstance.IsDropDownOpen)
            {
                currentInstance.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// This method is used to Close Drop Down
        /// </summary>
        /// <param name="currentInstance">Combo Editor Instance</param>
        private void CloseDropDown(GALDALINMultiColumnComboEditorLargeLists currentInstance)
        {
            // If drop down is open, then close the drop down
            if (currentInstance.IsDropDownOpen)
            {
                currentInstance.IsDropDownOpen = false;
            }
        }

        /// <summary>
        /// Handle the call backs which require conditional code.
        /// For e.g. for some AsyncPaging scenarios we need specialized handling
        /// - Development and Client Codes
        /// </summary>
        /// <param name="sender">Callback sender</param>
        /// <param name="e">Event arguments</param>
        private void DataCompleted(object sender, EventArgs e)
        {
            // All five data callbacks, including the start of a local search, run the same resync
            // so that ticks carry over to the row objects that are now bound.
            this.SynchronizeCurrentVersionsOfItemsAndSelectedItems();
        }

        /// <summary>
        /// This method is used to transfer check marks after async paging
        /// </summary>
        public void SynchronizeCurrentVersionsOfItemsAndSelectedItems()
        {
            // Only need when control contains data and user has some items with selection state
            if (this._LargeListsInstance.Items != null && this._LargeListsInstance.Items.Count > 0 && this._LargeListsInstance.SelectedItems != null && this._LargeListsInstance.SelectedItems.Count > 0)
            {
                // Remove the collection changed event
                this._LargeListsInstance.SelectedItems.CollectionChanged -= this.Control_SelectedItems_CollectionChanged;

                // Get the copy of items since collection will be modified within the code
                List<ComboRow> items = this._LargeListsInstance.Items.ToList();

                // Create a local copy to modify the Linq expressions
                ObservableCollection<object> localCopy = new ObservableCollection<object>();

                // Set the selected state of these items to false
                foreach (ComboRow item in items)
                {
                    // If can cast to IBindableItemLargeLists then let us change the state
                    if (item.Data is IBindableItemLargeLists)
                    {
                        (item.Data as IBindableItemLargeLists).IsSelected = false;
                        // Only bindable data is copied here, and every copied item has just been
                        // unticked. The later pass ticks again only the entries whose ID matches
                        // the stored selection.
                        localCopy.Add(item.Data);
                    }
                }

                // Clear the items source and reset again
                ObservableCollection<object> ItemsSource_NEW = new ObservableCollection<object>();

                // Get the MetaSelectableItem
                List<object> metaSelectableItems = localCopy.Where(item => item is IBindableItemLargeLists && (item as IBindableItemLargeLists).IsMetaDataItem == true).ToList();

                // Restore the Meta selectable item if any
                for (int metaItemIndex = 0; metaItemIndex < metaSelectableItems.Count; metaItemIndex++)
                {
                    ItemsSource_NEW.Add(metaSelectableItems[metaItemIndex]);
                }

                // Repopulate the data with copy of selected items
                List<object> SelectedItemsCopyList = this._LargeListsInstance.SelectedItems.ToList();

                // Clear the existing selected items
                this._LargeListsInstance.SelectedItems.Clear();

                // Set the selected items of already selected item
                for (int index = 0; index < SelectedItemsCopyList.Count; index++)
                {
                    // First the local copy contains the meta selectable item also
                    if (SelectedItemsCopyList[index] is IBindableItemLargeLists)
                    {
                        // Matching is by ID, not by reference, because after a reload or search
                        // the rows hold new objects for the same entries. For example, if the
                        // selection held an old object with ID 7 and the new page has a fresh
                        // object with ID 7, the fresh one is ticked and takes the old one's place
                        // in SelectedItems.
                        List<object> copiedList = localCopy.Where(item => item is IBindableItemLargeLists && (item as IBindableItemLargeLists).ID.Equals((SelectedItemsCopyList[index] as IBindableItemLargeLists).ID)).ToList();
                        if (copiedList.Count > 0)
                        {
                            (copiedList[0] as IBindableItemLargeLists).IsSelected = true;
                            // SelectedItems is rebuilt from the current objects so it points at
                            // what the list actually shows. The collection changed handler is
                            // detached during this rebuild, so Clear and Add do not refresh the
                            // text and tooltip once per change; a single refresh runs at the end.
                            this._LargeListsInstance.SelectedItems.Add(copiedList[0] as IBindableItemLargeLists);

                            // However if the item is not already added to the items then we need o add it.
                            if (!ItemsSource_NEW.Contains(copiedList[0]))
                            {
                                // Selected entries are placed straight after the meta items, so
                                // ticked entries lead the list. The Contains check stops a
                                // duplicate when a selected entry is itself a meta item that was
                                // already added.
                                ItemsSource_NEW.Add(copiedList[0]);
                            }
                        }
                        else
                        {
                            (SelectedItemsCopyList[index] as IBindableItemLargeLists).IsSelected = true;
                            // An entry missing from the current rows, such as one filtered out by
                            // a search, stays selected through its stored object, so the selection
                            // survives the search. It is not added to the new items source.
                            this._LargeListsInstance.SelectedItems.Add(SelectedItemsCopyList[index] as IBindableItemLargeLists);
                        }
                    }
                }

                // Add all the items which are not added yet
                foreach (var item in localCopy.Where(element => !ItemsSource_NEW.Contains(element)).ToList())
                {
                    // The remaining rows are appended in their original order. The final order is
                    // meta items, then selected entries, then everything else.
                    ItemsSource_NEW.Add(item);
                }

                // If no items selected then select at least one meta selectable item
                if (this._LargeListsInstance.SelectedItems.Count == 0)
                {
                    // If we have meta selectable item the select 'None'
                    List<object> metaItemList = ItemsSource_NEW.Where(item => item is IBindableItemLargeLists && (item as IBindableItemLargeLists).IsMetaDataItem && (item as IBindableItemLargeLists).MetaDataItemProperties != null && (item as IBindableItemLargeLists).MetaDataItemProperties.IsSingleSelectableItem).ToList();

                    // First set the meta item to selected
                    if (metaItemList.Count > 0)
                    {
                        (metaItemList[0] as IBindableItemLargeLists).IsSelected = true;

                        // Then set this to selected item
                        this._LargeListsInstance.SelectedItems.Add(metaItemList[0]);
                    }
                }

                // Reset the data
                this._LargeListsInstance.DataContext = ItemsSource_NEW;

                // Since data context is not getting changed for every Accounts dropdown.
                this._LargeListsInstance.ItemsSource = null;
                // Clearing the source first makes the editor drop its current rows before it binds
                // the rebuilt collection.
                this._LargeListsInstance.ItemsSource = ItemsSource_NEW;

                // Attach the collection changed event
                this._LargeListsInstance.SelectedItems.CollectionChanged += this.Control_SelectedItems_CollectionChanged;

                // Update the control on selected item changed
                this.UpdateOn_SelectedItems_CollectionChanged();
            }
        }

        /// <summary>
        /// Call back for Selected items in Item collection event handler.
        /// </summary>
        /// <param name="sender">Callback sender</param>
        /// <param name="e">Notify collection is changed</param>
        private void Control_SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Update the control on selected item changed
            this.UpdateOn_SelectedItems_CollectionChanged();
        }

        /// <summary>
        /// This method is used to update control when the selected items get changed
        /// </summary>
        private void UpdateOn_SelectedItems_CollectionChanged()
        {
            // Work on the stored instance
            GALDALINMultiColumnComboEditorLargeLists currentInstance = this._LargeListsInstance;

            // Every entry in ItemsSource must implement IBindableItemLargeLists, because Cast
            // throws on the first entry that does not.
            if (currentInstance.ItemsSource != null)
            {
                // If there is no items in the items source then no need of doing anything.
                List<IBindableItemLargeLists> boundList = currentInstance.ItemsSource.Cast<IBindableItemLargeLists>().ToList();

                // With an empty source, the text and tooltip are left as they were.
                if (boundList != null && boundList.Count > 0)
                {
                    // Update the combo string
                    this._LargeListsInstance.UpdateComboText();

                    // Update the tool tip
                    this._LargeListsInstance.SetToolTipFromSelectedItems();
                }
            }
        }

        /// <summary>
        /// Call back for Control Loaded event handler.
        /// </summary>
        /// <param name="sender">Callback sender</param>
        /// <param name="e">Loaded Event arguments</param>
        private void Control_Loaded(object sender, RoutedEventArgs e)
        {
            // Initialization waits for Loaded so that the control's template parts exist.
            this._LargeListsInstance.InitializeControl();
        }

        /// <summary>
        /// This method is used to identify if right click happened inside a cell.
        /// </summary>
        /// <param name="currentInstance">GALDALINMultiColumnComboEditorLargeLists</param>
        /// <returns>Boolean value which tels if mouse click happened inside a cell or not</returns>
        private bool IsMouseClickedInsideACell(GALDALINMultiColumnComboEditorLargeLists currentInstance)
        {
            bool IsMouseClickedInsideACell = false;
            if (currentInstance != null)
            {
                // Any exception while probing the rows counts as the mouse not being over a row.
                try
                {
                    // Check all the visible items
                    ComboRow selectedComboRow = currentInstance.Items.FirstOrDefault(crow => crow.IsMouseOver);

                    if (selectedComboRow != null)
                    {
                        IsMouseClickedInsideACell = true;
                    }
                }
                catch
                {
                }
            }

            return IsMouseClickedInsideACell;
        }

        /// <summary>
        /// Get the Meta item from a list which has been already bound
        /// </summary>
        /// <param name="boundList">List of Bound objects</param>
        /// <returns>The Meta item</returns>
        private static IBindableItemLargeLists GetMetaItem(List<IBindableItemLargeLists> boundList)
        {
            return boundList.First(item => item.IsMetaDataItem == true);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Detaches the event handlers from the control
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "TODO: Review suppression.")]
        public void Dispose()
        {
            if (this._LargeListsInstance != null)
            {
                this._LargeListsInstance.OnBindSeedDataCompleteCallback -= this.DataCompleted;
                this._LargeListsInstance.OnUpdateSeedDataCompleteCallback -= this.DataCompleted;
                this._LargeListsInstance.OnBindRemoteDataCompleteCallback -= this.DataCompleted;
                this._LargeListsInstance.OnLocalSearchStartCallback -= this.DataCompleted;
                this._LargeListsInstance.OnLocalSearchCompleteCallback -= this.DataCompleted;

                // Detach the events
                this._LargeListsInstance.Loaded -= this.Control_Loaded;
                this._LargeListsInstance.DropDownClosed -= this._LargeListsInstance_DropDownClosed;
                this._LargeListsInstance.PreviewKeyUp -= this._LargeListsInstance_PreviewKeyUp;
                this._LargeListsInstance.DropDownOpened -= this._LargeListsInstance_DropDownOpened;

                // Selected items collection changed event
                this._LargeListsInstance.SelectedItems.CollectionChanged -= this.Control_SelectedItems_CollectionChanged;

                // The descriptor is static and would keep the control and this helper alive.
                DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(GALDALINMultiColumnComboEditorLargeLists.SelectedItemProperty, typeof(GALDALINMultiColumnComboEditorLargeLists));
                if (dpd != null)
                {
                    dpd.RemoveValueChanged(this._LargeListsInstance, new EventHandler(this._LargeListsInstance_SelectedItemChanged));
                }
            }
        }

        #endregion
    }
}
