/*
 * Wires the small-lists combo's events so that mouse clicks, keys and drop-down changes become
 * checkbox toggles and the display stays current. Row toggles from a click or the Space key go
 * through SelectItem, which flips IsSelected and calls the control's static UpdateSelectedItems.
 * The resulting SelectedItems change comes back to Control_SelectedItems_CollectionChanged, which
 * sets the meta item's tri-state and refreshes the text and tooltip. _isTabPressed carries state
 * from the key handler to DropDownClosed, so a close caused by Tab is not undone.
 */
using Infragistics.Controls.Editors;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    public class SmallListsEventsHelper : IDisposable
    {
        private GALDALINMultiColumnComboEditorSmallLists _smallListsInstance;
        /// <summary>
        /// Set by the Tab handler just before it closes the drop-down and cleared at the end of
        /// every DropDownClosed, so it only affects that one close.
        /// </summary>
        private bool _isTabPressed;

        public SmallListsEventsHelper(GALDALINMultiColumnComboEditorSmallLists smallListsControl)
        {
            if (smallListsControl == null)
            {
                // Every hook below needs the control, so construction stops at once on null.
                throw new ApplicationException("The parent small lists control cannot be null.");
            }
            this._smallListsInstance = smallListsControl;
            this._smallListsInstance.Loaded += new RoutedEventHandler(Control_Loaded);
            this._smallListsInstance.DropDownOpened += new EventHandler(_smallListsInstance_DropDownOpened);
            this._smallListsInstance.DropDownClosed += new EventHandler(_smallListsInstance_DropDownClosed);
            this._smallListsInstance.PreviewKeyUp += new KeyEventHandler(_smallListsInstance_PreviewKeyUp);
            this._smallListsInstance.SelectedItems.CollectionChanged += new NotifyCollectionChangedEventHandler(Control_SelectedItems_CollectionChanged);
            // SelectedItem has no changed event of its own, so a property descriptor watches its
            // value on this instance.
            var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(GALDALINMultiColumnComboEditorSmallLists.SelectedItemProperty, typeof(GALDALINMultiColumnComboEditorSmallLists));
            if (dpd != null)
            {
                dpd.AddValueChanged(this._smallListsInstance, new EventHandler(_smallListsInstance_SelectedItemChanged));
            }
        }

        private void _smallListsInstance_DropDownOpened(object sender, EventArgs e)
        {
            if (sender is GALDALINMultiColumnComboEditorSmallLists)
            {
                GALDALINMultiColumnComboEditorSmallLists currentInstance = sender as GALDALINMultiColumnComboEditorSmallLists;
                if (currentInstance != null && currentInstance._textBoxHelper != null)
                {
                    // Queued at Input priority so the rows exist before focus moves. The first row
                    // gets IsFocused, which the Space handler relies on, and keyboard focus
                    // returns to the control so its key events keep firing.
                    _smallListsInstance.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                    {
                        var activeRow = currentInstance.Items.FirstOrDefault();
                        if (activeRow != null)
                        {
                            activeRow.IsFocused = true;
                        }
                        Keyboard.Focus(_smallListsInstance);
                    }));
                }
            }
        }

        private void _smallListsInstance_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (sender is GALDALINMultiColumnComboEditorSmallLists)
            {
                GALDALINMultiColumnComboEditorSmallLists currentInstance = sender as GALDALINMultiColumnComboEditorSmallLists;
                if (currentInstance != null)
                {
                    // SystemKey covers Alt+Down, where WPF reports Key as System.
                    if (e.Key.Equals(Key.Down) || e.SystemKey.Equals(Key.Down))
                    {
                        _smallListsInstance.Focus();
                        OpenDropDown(currentInstance);
                    }
                    else if (e.Key.Equals(Key.Space))
                    {
                        // Space toggles whichever row is marked IsFocused, which starts as the
                        // first row when the list opens.
                        var rowWithSelectionChanged = _smallListsInstance.Items.FirstOrDefault(crow => crow.IsFocused);
                        if (rowWithSelectionChanged != null && rowWithSelectionChanged.Data is IBindableItemSmallLists)
                        {
                            SelectItem(rowWithSelectionChanged, currentInstance);
                        }
                    }
                    else if (e.Key.Equals(Key.Tab) && Keyboard.Modifiers == ModifierKeys.None)
                    {
                        // The flag is set before closing so that DropDownClosed does not reopen
                        // the list while the mouse still rests over a row.
                        _smallListsInstance.SetFocusToTextBox();
                        this.SetFocusToNextItem();
                        _isTabPressed = true;
                        CloseDropDown(_smallListsInstance);
                    }
                }
            }
        }

        private void _smallListsInstance_SelectedItemChanged(object sender, EventArgs e)
        {
            if (sender is GALDALINMultiColumnComboEditorSmallLists)
            {
                GALDALINMultiColumnComboEditorSmallLists currentInstance = sender as GALDALINMultiColumnComboEditorSmallLists;
                var rowWithSelectionChanged = currentInstance.Items.FirstOrDefault(crow => crow.IsMouseOver);
                // IsMouseClickedInsideACell uses the same IsMouseOver search, so when it returns
                // true, rowWithSelectionChanged is not null.
                if (IsMouseClickedInsideACell(currentInstance) && rowWithSelectionChanged.Data is IBindableItemSmallLists)
                {
                    SelectItem(rowWithSelectionChanged, currentInstance);
                }
            }
        }

        private void _smallListsInstance_DropDownClosed(object sender, EventArgs e)
        {
            if (sender is GALDALINMultiColumnComboEditorSmallLists)
            {
                GALDALINMultiColumnComboEditorSmallLists currentInstance = sender as GALDALINMultiColumnComboEditorSmallLists;
                // While the mouse is over a row and Tab was not pressed, the list is reopened, so
                // clicking a checkbox does not end the selection.
                if (IsMouseClickedInsideACell(currentInstance) && !this._isTabPressed)
                {
                    OpenDropDown(currentInstance);
                }
                else if (_smallListsInstance.SelectAllOnDropDownClosed)
                {
                    // Example: the user unchecks every row and closes the list; with the property
                    // true, SelectAll checks them all again.
                    if (_smallListsInstance.SelectedItems.Count.Equals(0))
                    {
                        this._smallListsInstance.SelectAll();
                    }
                }
                this._isTabPressed = false;
            }
        }

        private void SetFocusToNextItem()
        {
            TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
            UIElement keyboardFocus = Keyboard.FocusedElement as UIElement;
            if (keyboardFocus != null)
            {
                keyboardFocus.MoveFocus(request);
            }
        }

        private void SelectItem(ComboRow row, GALDALINMultiColumnComboEditorSmallLists currentInstance)
        {
            var crowSelected = row.Data as IBindableItemSmallLists;
            // Toggles the flag: true becomes false and false becomes true. The null of a partly
            // selected meta item becomes false, which then clears every item.
            crowSelected.IsSelected = crowSelected.IsSelected.HasValue ? !crowSelected.IsSelected : false;

            GALDALINMultiColumnComboEditorSmallLists.UpdateSelectedItems(crowSelected, currentInstance);
        }

        private void OpenDropDown(GALDALINMultiColumnComboEditorSmallLists currentInstance)
        {
            if (!currentInstance.IsDropDownOpen)
            {
                currentInstance.IsDropDownOpen = true;
            }
        }

        private void CloseDropDown(GALDALINMultiColumnComboEditorSmallLists currentInstance)
        {
            if (currentInstance.IsDropDownOpen)
            {
                currentInstance.IsDropDownOpen = false;
            }
        }

        private void Control_SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var currentInstance = this._smallListsInstance;
            // Does nothing when there is no items source or the bound list is empty.
            if (currentInstance.ItemsSource != null)
            {
                List<IBindableItemSmallLists> boundList = currentInstance.ItemsSource.Cast<IBindableItemSmallLists>().ToList();
                if (boundList != null && boundList.Count > 0)
                {
                    // First throws InvalidOperationException if no bound item is a meta item.
                    IBindableItemSmallLists metaItem = GetMetaItem(boundList);

                    // Example with 5 bound entries (the meta item plus 4 items): 4 selected sets
                    // the meta item to true, 0 sets it to false, and 2 leaves it null.
                    if (currentInstance.SelectedItems.Count.Equals(boundList.Count - 1))
                    {
                        metaItem.IsSelected = true;
                    }
                    else if (currentInstance.SelectedItems.Count.Equals(0))
                    {
                        metaItem.IsSelected = false;
                    }
                    else
                    {
                        metaItem.IsSelected = null;
                    }

                    _smallListsInstance.UpdateComboText();
                    _smallListsInstance.SetToolTipFromSelectedItems();
                }
            }
        }

        private void Control_Loaded(object sender, RoutedEventArgs e)
        {
            // InitializeControl runs inside Loaded, while the control's SelectItems is only queued
            // on the dispatcher, so the style and the checkbox column are in place before the
            // default selection.
            this._smallListsInstance.InitializeControl();
        }

        private bool IsMouseClickedInsideACell(GALDALINMultiColumnComboEditorSmallLists currentInstance)
        {
            if (currentInstance != null)
            {
                // True while any row reports IsMouseOver; it tests hover, not an actual click.
                return currentInstance.Items.FirstOrDefault(crow => crow.IsMouseOver) != null;
            }

            return false;
        }

        private static IBindableItemSmallLists GetMetaItem(List<IBindableItemSmallLists> boundList)
        {
            return boundList.First(item => item.IsMetaDataItem);
        }

        /// <summary>
        /// Only the Loaded, SelectedItems and SelectedItem value-changed handlers are removed here.
        /// </summary>
        public void Dispose()
        {
            if (this._smallListsInstance != null)
            {
                this._smallListsInstance.Loaded -= Control_Loaded;
                this._smallListsInstance.SelectedItems.CollectionChanged -= Control_SelectedItems_CollectionChanged;
                var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(GALDALINMultiColumnComboEditorSmallLists.SelectedItemProperty, typeof(GALDALINMultiColumnComboEditorSmallLists));
                if (dpd != null)
                {
                    dpd.RemoveValueChanged(this._smallListsInstance, new EventHandler(_smallListsInstance_SelectedItemChanged));
                }
            }
        }
    }
}
