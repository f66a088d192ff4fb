/*
 * Provides a multi-select combo editor whose bound items are shown with a checkbox column and
 * include one meta item that stands for all of them. The control keeps its own SelectedItems
 * collection of real items, and four helpers built in the constructor handle its events, style,
 * command and tooltip. Row clicks and keys reach the static UpdateSelectedItems through the events
 * helper, which keeps the IsSelected flags and SelectedItems in step. Each SelectedItems change
 * then makes that helper refresh the meta item, the combo text and the tooltip. Default selection
 * runs after Loaded through the dispatcher, once the bound items exist.
 */
using Infragistics.Controls.Editors;
using Infragistics.Controls.Editors.Primitives;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    public class GALDALINMultiColumnComboEditorSmallLists : GALDALINMultiColumnComboEditor, IDisposable
    {
        /// <summary>
        /// Created once in the static constructor and shared by every instance through
        /// ItemSelectedCommand.
        /// </summary>
        private static RoutedUICommand _ItemSelectedCommand;
        protected SmallListsEventsHelper _smallListsEventHelper;
        protected SmallListsStyleHelper _smallListsStyleHelper;
        protected SmallListsCommandsHelper _smallListsCommandsHelper;
        protected SmallListsTooltipHelper _smallListsTooltipHelper;
        /// <summary>
        /// Holds selected real items only: nothing in this class adds the meta item, so a full
        /// selection has a count of the bound list size minus one.
        /// </summary>
        private ObservableCollection<Object> _selectedItems = new ObservableCollection<Object>();

        /// <summary>
        /// Defaults to true, so when the drop-down closes with nothing selected, the events helper
        /// selects everything again.
        /// </summary>
        public static readonly DependencyProperty SelectAllOnDropDownClosedProperty =
            DependencyProperty.Register("SelectAllOnDropDownClosed",
            typeof(bool),
            typeof(GALDALINMultiColumnComboEditorSmallLists),
            new UIPropertyMetadata(true));

        static GALDALINMultiColumnComboEditorSmallLists()
        {
            // Points the WPF default style lookup at this type rather than at the base editor's
            // type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINMultiColumnComboEditorSmallLists), new FrameworkPropertyMetadata(typeof(GALDALINMultiColumnComboEditorSmallLists)));

            // Initialize the command
            _ItemSelectedCommand = new RoutedUICommand("ItemSelected", "ItemSelected", typeof(GALDALINMultiColumnComboEditorSmallLists));
        }

        public GALDALINMultiColumnComboEditorSmallLists()
        {
            base.DefaultStyleKey = typeof(GALDALINMultiColumnComboEditorSmallLists);

            // The events helper subscribes to Loaded, the drop-down events and SelectedItems
            // changes in its own constructor, so those hooks exist before this control attaches
            // its own Loaded handler below.
            _smallListsEventHelper = new SmallListsEventsHelper(this);
            _smallListsStyleHelper = new SmallListsStyleHelper(this);
            _smallListsCommandsHelper = new SmallListsCommandsHelper(this);
            _smallListsTooltipHelper = new SmallListsTooltipHelper(this);

            this.Loaded += new RoutedEventHandler(GALDALINMultiColumnComboEditorSmallLists_Loaded);
            // Runs in the constructor, so markup or later code can still override these defaults.
            InitializeDefaultProperties();
        }

        /// <summary>
        /// Called from the events helper's Loaded handler. AddCheckBoxColumn only inserts when no
        /// IsSelected column exists, so repeated Loaded events still leave a single checkbox
        /// column.
        /// </summary>
        public void InitializeControl()
        {
            _smallListsStyleHelper.ApplyModifiedSyle();
            _smallListsStyleHelper.AddCheckBoxColumn();
            _smallListsCommandsHelper.AddItemSelectedCommandToParentWindow();
            _smallListsTooltipHelper.SetToolTipFromSelectedItems();
        }

        /// <summary>
        /// Virtual, so a subclass can replace these defaults. Multiple selection is turned on and
        /// column generation off, which fits the checkbox column that is added at load.
        /// </summary>
        protected virtual void InitializeDefaultProperties()
        {
            SelectedItemsResetButtonVisibility = Visibility.Collapsed;
            BorderBrush = (Brush)Brushes.Gray;
            BorderThickness = new Thickness(1);
            AllowMultipleSelection = true;
            AutoGenerateColumns = false;
            MaxDropDownHeight = 175;
            VerticalAlignment = VerticalAlignment.Top;
            HorizontalAlignment = HorizontalAlignment.Stretch;
            AllowDropDownResizing = false;
        }

        /// <summary>
        /// Deferring the work lets SelectItems see the bound items and any selections made before
        /// the control was loaded.
        /// </summary>
        private void GALDALINMultiColumnComboEditorSmallLists_Loaded(object sender, RoutedEventArgs e)
        {
            // After the control is loaded and all the items bound to it are instantiated, select all by default.
            this.Dispatcher.BeginInvoke(new Action(SelectItems));
        }

        private void SelectItems()
        {
            // After this control and all its items are loaded, apply the below behavior - 
            // This control should Select all by default.
            List<IBindableItemSmallLists> boundList = base.ItemsSource.Cast<IBindableItemSmallLists>().ToList();

            // Example with 5 bound entries (the meta item plus 4 items): a count of 4 means every
            // real item is already selected, so the list is cleared and rebuilt through SelectAll.
            if (this.SelectedItems.Count.Equals(boundList.Count - 1)) // All Items are selected individually.
            {
                this.SelectedItems.Clear();
                this.SelectAll();
            }
            else if (this.SelectedItems.Count == 0) // None of the Items are selected.
            {
                this.SelectAll(); // Select All
            }
            else // some of the items are selected. Items need to be individually selected in UI.
            {
                // IDs are compared as strings, so an item matches when its ID.ToString() text is
                // equal, even if the boxed ID types differ.
                List<string> _SelectedItemIDs = new List<string>();

                foreach (IBindableItemSmallLists _item in this.SelectedItems)
                {
                    _SelectedItemIDs.Add(_item.ID.ToString());
                }

                // Clearing raises CollectionChanged, and the events helper answers by setting the
                // meta item to false and refreshing the text and tooltip.
                this.SelectedItems.Clear();

                foreach (IBindableItemSmallLists item in boundList)
                {
                    if (_SelectedItemIDs.Contains(item.ID.ToString()))
                    {
                        // Forcing false makes SelectItem take its false branch, which sets the
                        // flag to true and adds the item back to SelectedItems.
                        item.IsSelected = false;
                        SelectItem(item);
                    }
                }
            }

            this.SetToolTipFromSelectedItems();
        }

        public static RoutedUICommand ItemSelectedCommand
        {
            get { return _ItemSelectedCommand; }
        }

        public ObservableCollection<Object> SelectedItems
        {
            get { return _selectedItems; }
        }

        /// <summary>
        /// Runs after an item's IsSelected has already changed and brings SelectedItems into line
        /// with it. For the meta item, its value is pushed to every real item: true selects and
        /// adds them all, while false or null deselects them all and clears the list. For a real
        /// item, the flag decides between add and remove, and then the six-item warning is checked.
        /// </summary>
        public static void UpdateSelectedItems(IBindableItemSmallLists item, GALDALINMultiColumnComboEditorSmallLists currentInstance)
        {
            if (item.IsMetaDataItem)
            {
                bool? parentIsSelected = item.IsSelected;

                foreach (IBindableItemSmallLists bindedItem in currentInstance.ItemsSource)
                {
                    // The Meta item marks all items as selected or deselected, but the meta item
                    // itself should not be added to the selected items list.
                    if (!bindedItem.IsMetaDataItem)
                    {
                        // A null meta value is treated as false, so an indeterminate "All"
                        // deselects everything.
                        bindedItem.IsSelected = parentIsSelected.HasValue ? parentIsSelected : false;

                        // Add only those items to the selected items list, which are selected. 
                        if (parentIsSelected.Equals(true) && !currentInstance.SelectedItems.Contains(bindedItem))
                        {
                            currentInstance.SelectedItems.Add(bindedItem);
                        }
                    }
                }

                // If the item has been deselected, it has to be cleared out of the selected items in the grid.
                if (!parentIsSelected.Equals(true))
                {
                    currentInstance.SelectedItems.Clear();
                }

                // Selecting or clearing everything through the meta item always hides the warning.
                currentInstance.ShowInplaceError = false;
            }
            else
            {
                if (item.IsSelected.Equals(true))
                {
                    if (!currentInstance.SelectedItems.Contains(item))
                    {
                        currentInstance.SelectedItems.Add(item);
                    }
                }
                else
                {
                    if (currentInstance.SelectedItems.Contains(item))
                    {
                        currentInstance.SelectedItems.Remove(item);
                    }
                }

                // +1 accounts for the meta item ("All") in the list.
                if (currentInstance.SelectedItems.Count > 6 && currentInstance.SelectedItems.Count + 1 != currentInstance.Items.Count)
                {
                    // Example with 10 real items plus the meta row (Items.Count of 11): selecting
                    // 7 gives 7 > 6 and 8 != 11, so the warning shows. Selecting all 10 gives 11
                    // == 11, so it stays hidden.
                    currentInstance.ShowInplaceError = true;
                    currentInstance.InplaceErrorMessage = "Your selections will result in an inefficient query. Select six or fewer items in this field. Use other attributes if needed.";
                }
                else
                {
                    currentInstance.ShowInplaceError = false;
                }
            }
        }

        /// <summary>
        /// Marks each given item as selected and runs it through UpdateSelectedItems, so a meta
        /// item in the sequence selects everything. The tooltip refresh is queued on the
        /// dispatcher.
        /// </summary>
        public static void LoadSelectedItems(IEnumerable<IBindableItemSmallLists> items, GALDALINMultiColumnComboEditorSmallLists currentInstance)
        {
            foreach (IBindableItemSmallLists item in items)
            {
                item.IsSelected = true;
                UpdateSelectedItems(item, currentInstance);
            }

            currentInstance.Dispatcher.BeginInvoke(new Action(currentInstance.SetToolTipFromSelectedItems));
        }

        public void SetFocusToTextBox()
        {
            // Uses _textBoxHelper, which InitializeTextBoxHelper replaces when the template has a
            // TextBoxPresenter part.
            _textBoxHelper.SetFocus();
        }

        // Select all items of the grid, one at a time.
        public void SelectAll()
        {
            List<IBindableItemSmallLists> boundList = base.ItemsSource.Cast<IBindableItemSmallLists>().ToList();

            foreach (IBindableItemSmallLists item in boundList)
            {
                // Setting null first sends every item, the meta item included, through
                // SelectItem's null branch, which sets it to true and adds it unless it is the
                // meta item. An item already set to true would otherwise be skipped and not added.
                item.IsSelected = null;
                SelectItem(item);
            }
        }

        // Select a specific item, by index.
        public void Select(int indexOfItem)
        {
            // Indexes the bound list with the meta item counted. An index outside 0 to Count-1
            // selects nothing.
            List<IBindableItemSmallLists> boundMarketSegmentList = base.ItemsSource.Cast<IBindableItemSmallLists>().ToList();
            for (int i = 0; i < boundMarketSegmentList.Count; i++)
            {
                if (indexOfItem.Equals(i))
                {
                    SelectItem(boundMarketSegmentList[i]);
                }
            }
        }

        // Select a specific item, by the ID of the item.
        public void Select(Object IDOfItem)
        {
            // Uses Equals on the boxed IDs, so an int 5 does not match a long 5. Every matching
            // item is selected, not just the first one.
            List<IBindableItemSmallLists> boundMarketSegmentList = base.ItemsSource.Cast<IBindableItemSmallLists>().ToList();
            foreach (IBindableItemSmallLists item in boundMarketSegmentList)
            {
                if (item.ID.Equals(IDOfItem))
                {
                    SelectItem(item);
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Refreshes the shown text once the template parts exist.
            UpdateComboText();
        }

        public override void InitializeTextBoxHelper()
        {
            // Each template part is optional. A missing part leaves the matching helper or handler
            // as it was.
            base.InitializeTextBoxHelper();

            var textBoxPresenter = Template.FindName("TextBoxPresenter", this) as SpecializedTextBox;
            if (textBoxPresenter != null)
            {
                _textBoxHelper = new SpecializedTextBoxHelper(this, textBoxPresenter);
            }

            var filterText = Template.FindName("FilterText", this) as TextBlock;
            if (filterText != null)
            {
                _textBlockHelper = new TextBlockHelper(this, filterText);
            }

            var borderEditMode = Template.FindName("borderEditMode", this) as Border;
            if (borderEditMode != null)
            {
                // A mouse press on the edit border opens the drop-down, but only when a text box
                // helper exists.
                borderEditMode.MouseDown += new MouseButtonEventHandler(borderEditMode_MouseDown);
            }
        }

        public void borderEditMode_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (_textBoxHelper != null && !base.IsDropDownOpen)
            {
                base.IsDropDownOpen = true;
            }
        }

        internal void UpdateComboText()
        {
            // The counts assume one meta item in ItemsSource. With 5 entries, 4 selected shows the
            // "all" message, 0 shows empty text, 1 shows that item's DisplayName, and 3 shows the
            // "multiple" message formatted with "3".
            List<IBindableItemSmallLists> allItems = base.ItemsSource.Cast<IBindableItemSmallLists>().ToList();
            
            // If "All" Items are selected individually, then display "All".
            if (this.SelectedItems.Count.Equals(allItems.Count - 1))
            {
                SetText(Melrilix.Galdalin.ResourceLibrary.FAMCommonMessages.LookupAllMsg);
            }
            else if (this.SelectedItems.Count.Equals(0))
            {
                SetText(String.Empty);
            }
            else if (this.SelectedItems.Count.Equals(1))
            {
                SetText((this.SelectedItems[0] as IBindableItemSmallLists).DisplayName);
            }
            else
            {
                SetText(string.Format(Melrilix.Galdalin.ResourceLibrary.FAMCommonMessages.LookupMultipleMsg, this.SelectedItems.Count.ToString()));
            }
        }

        internal void SetToolTipFromSelectedItems()
        {
            _smallListsTooltipHelper.SetToolTipFromSelectedItems();
        }

        /// <summary>
        /// An item already set to true is left as is and not added. A false or null item becomes
        /// true and is added once, unless it is the meta item.
        /// </summary>
        internal void SelectItem(IBindableItemSmallLists item)
        {
            if (item.IsSelected.HasValue)
            {
                if (!(bool)item.IsSelected)
                {
                    item.IsSelected = true;

                    if (!this.SelectedItems.Contains(item) && !item.IsMetaDataItem)
                    {
                        this.SelectedItems.Add(item);
                    }
                }
            }
            else
            {
                // If the item is selected individually, add it to SelectedItems.
                // e.g. if some rows were selected, and then the user selects the 
                // remaining rows individually.
                item.IsSelected = true;

                if (!this.SelectedItems.Contains(item) && !item.IsMetaDataItem)
                {
                    this.SelectedItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Disposes each helper that exists. The style helper clears Style, so the control also
        /// loses the style applied at load.
        /// </summary>
        public void Dispose()
        {
            if (_smallListsEventHelper != null)
            {
                _smallListsEventHelper.Dispose();
            }

            if (_smallListsCommandsHelper != null)
            {
                _smallListsCommandsHelper.Dispose();
            }

            if (_smallListsStyleHelper != null)
            {
                _smallListsStyleHelper.Dispose();
            }

            if(_smallListsTooltipHelper != null)
            {
                _smallListsTooltipHelper.Dispose();
            }
        }

        public bool SelectAllOnDropDownClosed
        {
            get { return (bool)GetValue(SelectAllOnDropDownClosedProperty); }
            set { SetValue(SelectAllOnDropDownClosedProperty, value); }
        }
    }
}
