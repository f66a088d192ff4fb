using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Melrilix.Galdalin.ResourceLibrary;
using Infragistics.Controls.Editors;
using System.Linq;
using Infragistics.Controls.Editors.Primitives;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    /// <summary>
    /// This is a specialized multicolumn combo class built for Large Lookup Lists. There are certain 
    /// functionality that these lists should support a combo box with a text box and a drop down list 
    /// with checkboxes. Focus should not be lost between the drop down and the text box because the 
    /// user can clear the entire selection by clicking on the remove all column. This class meets these
    /// requirements. Searchability across multiple columns is enabled when typing into the text box.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "TODO: Review suppression.")]
    public class GALDALINMultiColumnComboEditorLargeLists : GALDALINMultiColumnComboEditor, IDisposable
    {
        #region Routed Commands

        /// <summary>
        /// Commands are static and shared by every instance; they are created once in the static
        /// constructor.
        /// </summary>
        private static RoutedUICommand _ItemSelectedCommand;
        private static RoutedUICommand _ClearTextCommand;
        private static RoutedUICommand _RemoveItemCommand;
        #endregion

        #region Helpers

        protected internal LargeListsEventsHelper _LargeListsEventHelper;
        protected internal LargeListsStyleHelper _LargeListsStyleHelper;
        protected internal LargeListsCommandsHelper _LargeListsCommandsHelper;
        protected internal LargeListsTooltipHelper _LargeListsTooltipHelper;
        #endregion

        /// <summary>
        /// This collection, not the base combo selection, is the source for the summary text, the
        /// tooltip and the query limit check.
        /// </summary>
        private ObservableCollection<object> _selectedItems = new ObservableCollection<object>();

        #region Dependency properties

        /// <summary>
        /// Use this property to enable or disable the select all on drop down closed
        /// </summary>
        public static readonly DependencyProperty SelectAllOnDropDownClosedProperty =
            DependencyProperty.Register("SelectAllOnDropDownClosed", typeof(bool), typeof(GALDALINMultiColumnComboEditorLargeLists), new UIPropertyMetadata(true));

        /// <summary>
        /// Use this property to enable or disable the search box
        /// </summary>
        public static readonly DependencyProperty ShowSearchBoxProperty =
            DependencyProperty.Register("ShowSearchBox", typeof(bool), typeof(GALDALINMultiColumnComboEditorLargeLists), new UIPropertyMetadata(true));

        /// <summary>
        /// Use this property to enable or disable the selected items panel
        /// </summary>
        public static readonly DependencyProperty ShowSelectedItemsPanelProperty =
            DependencyProperty.Register("ShowSelectedItemsPanel", typeof(bool), typeof(GALDALINMultiColumnComboEditorLargeLists), new UIPropertyMetadata(true));


        /// <summary>
        /// Use this property to enable or disable the number of selections
        /// </summary>
        public static readonly DependencyProperty MaximumNumberOfSelectionsProperty =
            DependencyProperty.Register("MaximumNumberOfSelections", typeof(int), typeof(GALDALINMultiColumnComboEditorLargeLists), new UIPropertyMetadata(6));
        #endregion

        #region Constructors

        /// <summary>
        /// Static constructor for this class which overrides the metadata
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "TODO: Review suppression.")]
        static GALDALINMultiColumnComboEditorLargeLists()
        {
            // Points WPF at the default style keyed by this type instead of the base combo's
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINMultiColumnComboEditorLargeLists),
                                                     new FrameworkPropertyMetadata(
                                                         typeof(GALDALINMultiColumnComboEditorLargeLists)));

            _ItemSelectedCommand = new RoutedUICommand("ItemSelected", "ItemSelected", typeof(GALDALINMultiColumnComboEditorLargeLists));
            _ClearTextCommand = new RoutedUICommand("ClearText", "ClearText", typeof(GALDALINMultiColumnComboEditorLargeLists));
            _RemoveItemCommand = new RoutedUICommand("RemoveItem", "RemoveItem", typeof(GALDALINMultiColumnComboEditorLargeLists));
        }

        /// <summary>
        /// This is a specialized multicolumn combo class built for Large Lookup Lists. There are certain 
        /// functionality that these lists should support a combo box with a text box and a drop down list 
        /// with checkboxes. Focus should not be lost between the drop down and the text box because the 
        /// user can clear the entire selection by clicking on the remove all column. This class meets these
        /// requirements. Searchability across multiple columns is enabled when typing into the text box.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "TODO: Review suppression.")]
        public GALDALINMultiColumnComboEditorLargeLists()
        {
            DefaultStyleKey = typeof(GALDALINMultiColumnComboEditorLargeLists);

            // Every helper checks its control for null, so passing this here cannot throw; the
            // helpers must exist before InitializeDefaultProperties or InitializeControl use them.
            _LargeListsEventHelper = new LargeListsEventsHelper(this);
            _LargeListsStyleHelper = new LargeListsStyleHelper(this);
            _LargeListsCommandsHelper = new LargeListsCommandsHelper(this);
            _LargeListsTooltipHelper = new LargeListsTooltipHelper(this);
            InitializeDefaultProperties();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes the style, the check box column, the commands and the tool tip of the control.
        /// </summary>
        public void InitializeControl()
        {
            // Order matters: the style goes on before the tick box column is added, and the
            // tooltip is set last so it reflects any selection already made.
            _LargeListsStyleHelper.ApplyModifiedSyle();
            _LargeListsStyleHelper.AddCheckBoxColumn();
            _LargeListsCommandsHelper.AddItemSelectedCommandToParentWindow();
            _LargeListsCommandsHelper.AddClearTextCommandToParentWindow();
            _LargeListsCommandsHelper.AddRemoveItemCommandToParentWindow();
            _LargeListsTooltipHelper.SetToolTipFromSelectedItems();
        }
        /// <summary>
        /// If the mouse is interacting with a check box then there is no need to remove the text
        /// </summary>
        /// <param name="e"></param>
        protected override void OnIsKeyboardFocusWithinChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Override to keep the keyboard focus within the control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Only a move to a check box is marked handled; any other focus change goes ahead.
            if (!(e.NewFocus is CheckBox))
            {
                TextBox textbox = e.NewFocus as TextBox;
                base.OnPreviewLostKeyboardFocus(e);
                return;
            }
            // Handling the preview event cancels the focus change, which keeps the text box and
            // drop-down from losing focus to each other.
            e.Handled = true;
        }

        /// <summary>
        /// Sets the text on the editable text box
        /// </summary>
        /// <param name="text">The text</param>
        public virtual void SetText(string text)
        {
            _textBoxHelper.SetText(text);
        }
      
        /// <summary>
        /// Initializes the default properties.
        /// </summary>
        protected virtual void InitializeDefaultProperties()
        {
            BorderBrush = Brushes.Gray;
            BorderThickness = new Thickness(1);
            // Multiple selection and custom values are required: the text box holds search text,
            // not a row value.
            AllowMultipleSelection = true;
            AutoGenerateColumns = false;
            // Caps the drop-down at 220 units so large lists scroll instead of filling the screen.
            MaxDropDownHeight = 220;
            VerticalAlignment = VerticalAlignment.Top;
            HorizontalAlignment = HorizontalAlignment.Stretch;
            AllowDropDownResizing = false;
            CustomValueEnteredAction = CustomValueEnteredActions.Allow;
        }

        /// <summary>
        /// Get the ItemSelected command
        /// </summary>
        public static RoutedUICommand ItemSelectedCommand
        {
            get
            {
                return _ItemSelectedCommand;
            }
        }

        /// <summary>
        /// Get the ClearText command
        /// </summary>
        public static RoutedUICommand ClearTextCommand
        {
            get
            {
                return _ClearTextCommand;
            }
        }

        /// <summary>
        /// Get the RemoveItem command
        /// </summary>
        public static RoutedUICommand RemoveItemCommand
        {
            get
            {
                return _RemoveItemCommand;
            }
        }

        /// <summary>
        /// Currently selected items
        /// </summary>
        public ObservableCollection<object> SelectedItems
        {
            get { return _selectedItems; }
        }

        /// <summary>
        /// Static method to determine if the item passed into this method is selected or unselected and update the selection
        /// </summary>
        /// <param name="item">The bindable item which got selected or unselected</param>
        /// <param name="currentInstance">The current instance of the GALDALINMultiColumnComboEditorLargeLists</param>
        public static void UpdateSelectedItems(IBindableItemLargeLists item, GALDALINMultiColumnComboEditorLargeLists currentInstance)
        {
            // A single-selectable metadata item acts as the "none" or "all" entry and excludes
            // every other pick.
            if (item.IsMetaDataItem && item.MetaDataItemProperties != null &&
                item.MetaDataItemProperties.IsSingleSelectableItem)
            {
                if (item.IsSelected != null)
                {
                    if ((bool)item.IsSelected)
                    {
                        if (currentInstance.Items != null && currentInstance.SelectedItems != null)
                        {
                            // Other picked items are unticked first; the item with the same ID
                            // keeps its tick.
                            foreach (object obj in currentInstance.SelectedItems)
                            {
                                if (obj is IBindableItemLargeLists)
                                {
                                    IBindableItemLargeLists tempitem = obj as IBindableItemLargeLists;
                                    if (!(tempitem.ID.Equals(item.ID)))
                                        tempitem.IsSelected = false;
                                }
                            }
                            // After clearing, the metadata item becomes the only entry in
                            // SelectedItems.
                            currentInstance.SelectedItems.Clear();
                            AddOrRemoveFromSelectedItems(item, currentInstance);
                        }
                    }
                    else if (!(bool)item.IsSelected)
                    {
                        if (currentInstance.Items != null && currentInstance.SelectedItems != null)
                        {
                            // Unticking the metadata item is undone when it would leave nothing
                            // picked; it is re-ticked so the selection never becomes empty.
                            if (currentInstance.SelectedItems.Count == 0 ||
                                (currentInstance.SelectedItems.Count == 1 && currentInstance.SelectedItems[0] is IBindableItemLargeLists &&
                                 (currentInstance.SelectedItems[0] as IBindableItemLargeLists).ID.Equals(item.ID)))
                            {
                                item.IsSelected = true;
                                AddOrRemoveFromSelectedItems(item, currentInstance);
                            }
                        }
                    }
                    // With the metadata item as the only pick, no limit can be exceeded, so any
                    // warning is cleared.
                    currentInstance.ShowInplaceError = false;
                }
            }
            else
            {
                if (currentInstance.Items != null)
                {
                    // Finds the metadata row, if any, so it can be toggled as ordinary items are
                    // picked or unpicked.
                    ComboRow metaDataRow = currentInstance.Items.FirstOrDefault(o => o.Data is IBindableItemLargeLists &&
                                                                                     (o.Data as IBindableItemLargeLists).
                                                                                         IsMetaDataItem &&
                                                                                     (o.Data as IBindableItemLargeLists).
                                                                                         MetaDataItemProperties != null &&
                                                                                     (o.Data as IBindableItemLargeLists).
                                                                                         MetaDataItemProperties.
                                                                                         IsSingleSelectableItem);
                    if (item.IsSelected != null)
                    {
                        AddOrRemoveFromSelectedItems(item, currentInstance);
                        // Counts only real picks; the metadata item is left out of the count
                        // checked against the limit.
                        int selectedItemsCount = currentInstance.SelectedItems.OfType<IBindableItemLargeLists>().Where(o => !o.IsMetaDataItem || o.MetaDataItemProperties == null || !o.MetaDataItemProperties.IsSingleSelectableItem).Count();
                        if (metaDataRow != null && (metaDataRow as ComboRow).Data is IBindableItemLargeLists)
                        {
                            // When the last real pick is removed, the metadata item is ticked
                            // again so the field falls back to it.
                            if (selectedItemsCount == 0)
                            {
                                (metaDataRow.Data as IBindableItemLargeLists).IsSelected = true;
                                AddOrRemoveFromSelectedItems(metaDataRow.Data as IBindableItemLargeLists, currentInstance);
                                currentInstance.ShowInplaceError = false;
                            }
                            else
                            {
                                (metaDataRow.Data as IBindableItemLargeLists).IsSelected = false;
                                AddOrRemoveFromSelectedItems(metaDataRow.Data as IBindableItemLargeLists, currentInstance);

                                // The warning appears only above the limit: with the default of 6,
                                // seven picks show it and six do not. The message text says six
                                // even when the limit is changed.
                                if (selectedItemsCount > currentInstance.MaximumNumberOfSelections)
                                {
                                    currentInstance.ShowInplaceError = true;
                                    currentInstance.InplaceErrorMessage = "Your selections will result in an inefficient query. Select six or fewer items in this field. Use other attributes if needed.";
                                }
                                else
                                {
                                    currentInstance.ShowInplaceError = false;
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Static method to set the selected items on the first load of the control. Use this in conjunction with columns that have unique IDs for search donwn to work.
        /// </summary>
        /// <param name="items">The items which are currently selected.</param>
        /// <param name="currentInstance">The current instance of the control</param>
        public static void LoadSelectedItems(IEnumerable<IBindableItemLargeLists> items, GALDALINMultiColumnComboEditorLargeLists currentInstance)
        {
            // Each item is marked selected before it is passed on, so UpdateSelectedItems treats
            // it as a new pick.
            foreach (IBindableItemLargeLists itemm in items)
            {
                itemm.IsSelected = true;
                UpdateSelectedItems(itemm, currentInstance);
            }
        }

        /// <summary>
        /// Adds or removes the item from the selected items collection.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="currentInstance">The current instance.</param>
        private static void AddOrRemoveFromSelectedItems(IBindableItemLargeLists item, GALDALINMultiColumnComboEditorLargeLists currentInstance)
        {
            if (item.IsSelected != null)
            {
                if (item.IsSelected == true)
                {
                    if (!currentInstance.SelectedItems.OfType<IBindableItemLargeLists>().Any(o => o.ID.Equals(item.ID)))
                    {
                        // Metadata items go to the front so they come first in the summary and
                        // tooltip.
                        if (item.IsMetaDataItem)
                        {
                            currentInstance.SelectedItems.Insert(0, item);
                        }
                        else
                        {
                            currentInstance.SelectedItems.Add(item);
                        }
                    }
                    else
                    {
                        // The same ID under a different object is replaced by this instance, which
                        // keeps one entry per ID.
                        List<IBindableItemLargeLists> tempItem = currentInstance.SelectedItems.OfType<IBindableItemLargeLists>().Where(o => o.ID.Equals(item.ID)).Select(o => o as IBindableItemLargeLists).ToList();
                        for (int i = 0; i < tempItem.Count; i++)
                        {
                            currentInstance.SelectedItems.Remove(tempItem[i]);
                            if (item.IsMetaDataItem)
                            {
                                currentInstance.SelectedItems.Insert(0, item);
                            }
                            else
                            {
                                currentInstance.SelectedItems.Add(item);
                            }
                        }
                    }
                    return;
                }
            }
            // A null or false IsSelected falls through to removal, by reference first and then by
            // ID.
            if (currentInstance.SelectedItems.Contains(item))
            {
                currentInstance.SelectedItems.Remove(item);
            }
            else
            {
                // Removing by ID covers rows rebuilt by a search, whose objects differ from the
                // ones stored earlier.
                List<IBindableItemLargeLists> tempItem = currentInstance.SelectedItems.OfType<IBindableItemLargeLists>().Where(o => o.ID.Equals(item.ID)).Select(o => o as IBindableItemLargeLists).ToList();
                for (int i = 0; i < tempItem.Count; i++)
                {
                    currentInstance.SelectedItems.Remove(tempItem[i]);
                }
            }

        }
        #endregion

        #region Commands

        /// <summary>
        /// Set the focus to the text box.
        /// </summary>
        public void SetFocusToTextBox()
        {
            _textBoxHelper.SetFocus();
        }

        /// <summary>
        /// Selects all of the items in the combo editor.
        /// </summary>
        public void SelectAll()
        {
            // Copying to a list first keeps the loop independent of changes to the source while
            // items are selected.
            foreach (IBindableItemLargeLists item in ItemsSource.Cast<IBindableItemLargeLists>().ToList())
            {
                SelectItem(item);
            }
        }

        /// <summary>
        /// Select the specific item as specified by the index.
        /// </summary>
        /// <param name="indexOfItem">The index of the item.</param>
        public void Select(int indexOfItem)
        {
            // Any index outside 0 to count-1 matches no item and selects nothing.
            List<IBindableItemLargeLists> listOfItems = ItemsSource.Cast<IBindableItemLargeLists>().ToList();
            for (int i = 0; i < listOfItems.Count; i++)
            {
                if (indexOfItem.Equals(i))
                {
                    SelectItem(listOfItems[i]);
                }
            }
        }

        /// <summary>
        /// Select the specific item using the ID of the item.
        /// </summary>
        /// <param name="IDOfItem"></param>
        public void Select(object IDOfItem)
        {
            // Every item whose ID matches is selected, so duplicate IDs are all picked.
            foreach (IBindableItemLargeLists item in ItemsSource.Cast<IBindableItemLargeLists>().ToList())
            {
                if (item.ID.Equals(IDOfItem))
                {
                    SelectItem(item);
                }
            }
        }
        #endregion
        #region Overrides
        /// <summary>
        /// The display functionality of the control should not take place when applying the template
        /// because the items source and items may not yet be loaded yet. We cannot on the other hand wait
        /// until after the items are loaded. 
        /// The display is loaded when this function is called which is after the items are loaded into
        /// this control
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // With no selection yet, the metadata item is picked by default, so the field never
            // starts empty when such an item exists.
            if (SelectedItems.Count == 0)
            {
                ComboRow metaDataRow = Items.FirstOrDefault(o => o.Data is IBindableItemLargeLists &&
                                                                                (o.Data as IBindableItemLargeLists).IsMetaDataItem &&
                                                                                (o.Data as IBindableItemLargeLists).MetaDataItemProperties != null &&
                                                                                (o.Data as IBindableItemLargeLists).MetaDataItemProperties.IsSingleSelectableItem);
                if (metaDataRow != null && (metaDataRow.Data as IBindableItemLargeLists) != null)
                {
                    Select((metaDataRow.Data as IBindableItemLargeLists).ID);
                }
            }
            else
            {
                // An existing selection, such as one from LoadSelectedItems, is shown as soon as
                // the template is ready.
                UpdateComboText();
                SetToolTipFromSelectedItems();
            }
        }

        /// <summary>
        /// Initializes the text box helper.
        /// </summary>
        public override void InitializeTextBoxHelper()
        {
            base.InitializeTextBoxHelper();
            // Template parts are optional; a missing part is skipped and the base helpers stay in
            // place.
            GALDALINSearchTextBoxForMSDD fTextBox =
               Template.FindName("FilterTextBox", this) as GALDALINSearchTextBoxForMSDD;
            if (fTextBox != null)
            {
                fTextBox.SearchIconButtonClicked += new RoutedEventHandler(stb_SearchIconButtonClicked);
                // Replaces the helper created by the base call with one bound to the search text
                // box.
                _textBoxHelper = new SpecializedTextBoxHelper(this, fTextBox);
            }

            TextBlock textBlk = null;
            textBlk = Template.FindName("FilterText", this) as TextBlock;


            if (textBlk != null)
            {
                _textBlockHelper = new TextBlockHelper(this, textBlk);
            }
           
            Border borderEditMode = Template.FindName("borderEditMode", this) as Border;
            if (borderEditMode != null)
            {
                borderEditMode.MouseDown += new MouseButtonEventHandler(borderEditMode_MouseDown);

            }
        }

        /// <summary>
        /// Does Remote Search on Search Icon Button Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void stb_SearchIconButtonClicked(object sender, RoutedEventArgs e)
        {
            DoRemoteSearch();
        }

        public void borderEditMode_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A click on the edit border opens the drop-down only after a text box helper exists.
            if (_textBoxHelper != null && !IsDropDownOpen)
            {
                IsDropDownOpen = true;
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Updates the text of the text box depending on the selected items.
        /// </summary>
        internal void UpdateComboText()
        {
            List<IBindableItemLargeLists> selectedItemsList = ItemsSource.Cast<IBindableItemLargeLists>().ToList();

            // The checks run in order: none gives empty text, all gives "(All)", one gives its
            // name, more give a count. For example, 3 of 10 picked uses the multiple-items message
            // with "3".
            if (SelectedItems.Count.Equals(0))
            {
                base.SetText(string.Empty);
            }
            else if (Items.Count == SelectedItems.Count)
            {
                base.SetText("(All)");
            }
            else if (SelectedItems.Count.Equals(1))
            {
                base.SetText(((IBindableItemLargeLists)SelectedItems[0]).DisplayName);
            }
            else
            {
                base.SetText(string.Format(FAMCommonMessages.LookupMultipleMsg, SelectedItems.Count.ToString()));
            }
        }

        /// <summary>
        /// Sets the tool tip from selected items.
        /// </summary>
        internal void SetToolTipFromSelectedItems()
        {
            _LargeListsTooltipHelper.SetToolTipFromSelectedItems();
        }

        /// <summary>
        /// Sets the Select state for a item
        /// </summary>
        /// <param name="item">The bindable item of the GALDALINMultiColumnComboEditorLargeLists</param>
        /// <param name="isSelected">Is the IBindable Item selected? This is a optional value, if none is provided, default value is true</param>
        internal void SelectItem(IBindableItemLargeLists item, bool isSelected = true)
        {
            item.IsSelected = isSelected;
            // Every selection change goes through UpdateSelectedItems, so the metadata and limit
            // rules apply here too.
            UpdateSelectedItems(item, this);
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "TODO: Review suppression.")]
        public void Dispose()
        {
            // Each helper is released, which resets the style and tooltip and releases the event
            // and command helpers.
            if (_LargeListsEventHelper != null)
            {
                _LargeListsEventHelper.Dispose();
            }

            if (_LargeListsCommandsHelper != null)
            {
                _LargeListsCommandsHelper.Dispose();
            }

            if (_LargeListsStyleHelper != null)
            {
                _LargeListsStyleHelper.Dispose();
            }

            if (_LargeListsTooltipHelper != null)
            {
                _LargeListsTooltipHelper.Dispose();
            }
        }
        #endregion


        #region Properties

        /// <summary>
        /// Are we selecting all on drop down closed
        /// </summary>
        public bool SelectAllOnDropDownClosed
        {
            get
            {
                return (bool)GetValue(SelectAllOnDropDownClosedProperty);
            }
            set
            {
                SetValue(SelectAllOnDropDownClosedProperty, value);
            }
        }


        /// <summary>
        /// Show the search box
        /// </summary>
        public bool ShowSearchBox
        {
            get
            {
                return (bool)GetValue(ShowSearchBoxProperty);
            }
            set
            {
                SetValue(ShowSearchBoxProperty, value);
            }
        }


        /// <summary>
        /// Show the selected items panel
        /// </summary>
        public bool ShowSelectedItemsPanel
        {
            get
            {
                return (bool)GetValue(ShowSelectedItemsPanelProperty);
            }
            set
            {
                SetValue(ShowSelectedItemsPanelProperty, value);
            }
        }

        /// <summary>
        /// Number of selections
        /// </summary>
        public int MaximumNumberOfSelections
        {
            get
            {
                return (int)GetValue(MaximumNumberOfSelectionsProperty);
            }
            set
            {
                SetValue(MaximumNumberOfSelectionsProperty, value);
            }
        }
        #endregion
    }

}
