/*
 * Extends the WPF TreeView with three features: multi-selection kept in an observable list,
 * drag-and-drop that moves an item under a new parent, and saving and restoring each item's
 * expanded and selected state. OnSelectedItemChanged chooses a path by the held modifier key. With
 * Ctrl it toggles one item, with Shift it adds a range (ItemSelectionOnShiftKey,
 * CalculateIndexofSelectedItems, AddSelectedItem), and with no key it resets the list to the new
 * item. A left-button press captures the item under the pointer and attaches a ghost adorner
 * before starting a blocking DoDragDrop, so the drag-enter, drag-over and drop overrides run while
 * that call is still on the stack and share _moveItem, _initialPoint, _layer and _adorner with it.
 * Persistence builds a tree of data records keyed by item Name and restores state by matching
 * names level by level.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using Infragistics.Windows.Controls;
    using Point = System.Windows.Point;
    using TreeView = System.Windows.Controls.TreeView;

    /// <summary>
    /// GALDALINTreeView is an inherited control of the WPF TreeView.
    /// This control is having the provision of drag and drop support. It is also
    /// having the functionality of multiple item selection.
    /// </summary>
    public class GALDALINTreeView : TreeView, IDisposable
    {
        #region Private Members

        /// <summary>
        /// Anchor for Ctrl and Shift selection: the item last added or removed through AddItem,
        /// RemoveItem, a Ctrl-click or a plain click; a Shift range starts from it and leaves it
        /// unchanged.
        /// </summary>
        private GALDALINTreeViewItem _prevItem = null;
        /// <summary>
        /// Adorner layer found for the pressed item; RemoveAdorner needs it to detach the ghost.
        /// </summary>
        private AdornerLayer _layer = null;
        /// <summary>
        /// Nearest GALDALINTreeViewItem under the pointer at the last left-button press, or null;
        /// the drag handlers position the ghost relative to it.
        /// </summary>
        private GALDALINTreeViewItem _moveItem = null;
        /// <summary>
        /// Backing list for SelectedItems, created in the constructor and set to null by Dispose.
        /// </summary>
        private ObservableCollection<GALDALINTreeViewItem> _selectedTreeViewItems = null;
        /// <summary>
        /// Ghost image shown during a drag; null when none is attached.
        /// </summary>
        private DragAndDropAdorner _adorner = null;
        /// <summary>
        /// Press point relative to _moveItem; UpdatePosition subtracts it so the ghost keeps the
        /// same offset from the cursor that the press had.
        /// </summary>
        private Point _initialPoint;
        /// <summary>
        /// Result holder for GetGaldalinTreeViewData; it keeps its value between calls, so a call
        /// that finds nothing new returns the earlier result.
        /// </summary>
        private TreeViewItem treeviewdata = null;
        /// <summary>
        /// Set by OnDrop to the dropped item before PreviewDragDrop is raised, so handlers can read
        /// it through DragItem, and reset to null when the drop runs to the end.
        /// </summary>
        private GALDALINTreeViewItem _dragItem = null;
        /// <summary>
        /// Reflection handle to the base TreeView's non-public IsSelectionChangeActive property;
        /// OnSelectedItemChanged holds it true while it changes IsSelected on other items.
        /// </summary>
        private PropertyInfo isSelectionChangeActiveProperty = null;
        #endregion

        #region Public Members

        /// <summary>
        /// Gets or sets AllowMultipleSelection.
        /// </summary>
        public bool AllowMultipleSelection
        {
            // Registered without metadata, so it defaults to false; while false,
            // OnSelectedItemChanged keeps the list to the single current item.
            get { return (bool)GetValue(AllowMultipleSelectionProperty); }
            set { SetValue(AllowMultipleSelectionProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether AllowDragAndDrop.
        /// </summary>
        public bool AllowDragAndDrop
        {
            // Read on each left-button press; defaults to false, in which case no drag starts and
            // AllowDrop is not touched.
            set { SetValue(AllowDragAndDropProperty, value); }
            get { return (bool)GetValue(AllowDragAndDropProperty); }
        }

        /// <summary>
        /// Occurs before a dragged item is moved under its new parent.
        /// </summary>
        public event RoutedEventHandler PreviewDragDrop
        {
            // The event routes directly, so only handlers attached to this tree run; OnDrop raises
            // it with the target parent as source, and marking it handled cancels the move.
            add { AddHandler(PreviewDragDropEvent, value); }
            remove { RemoveHandler(PreviewDragDropEvent, value); }
        }

        /// <summary>
        /// Gets Multiple Selected items in the GaldalinTreeview.
        /// </summary>
        public ObservableCollection<GALDALINTreeViewItem> SelectedItems
        {
            // Returns the live list, not a copy, so callers see later changes; it is null after
            // Dispose.
            get { return this._selectedTreeViewItems; }
        }

        /// <summary>
        /// Gets DragItem.
        /// </summary>
        public GALDALINTreeViewItem DragItem
        {
            get
            {
                // Non-null only while OnDrop is processing a drop and its handlers are running.
                return _dragItem;
            }
        }
        
        #endregion

        #region Event
        /// <summary>
        /// Raised in OnDrop just before the dragged item is moved.
        /// </summary>
        public static readonly RoutedEvent PreviewDragDropEvent =
           EventManager.RegisterRoutedEvent("PreviewDragDrop", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(GALDALINTreeView));

        #endregion

        #region

        static GALDALINTreeView()
        {
            // Points the default style key at this type, so a theme style keyed to
            // GALDALINTreeView is applied instead of the base TreeView style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINTreeView),
                   new FrameworkPropertyMetadata(typeof(GALDALINTreeView)));

        }

        /// <summary>
        /// AllowMultipleSelection DependancyProperty
        /// </summary>
        public static readonly DependencyProperty AllowMultipleSelectionProperty =
                            DependencyProperty.Register("AllowMultipleSelection", typeof(bool), typeof(GALDALINTreeView));

        /// <summary>
        /// AllowDragAndDropProperty DependancyProperty
        /// </summary>
        public static readonly DependencyProperty AllowDragAndDropProperty =
                            DependencyProperty.Register("AllowDragAndDrop", typeof(bool), typeof(GALDALINTreeView));

        /// <summary>
        /// When false, OnDrop returns at once and no item is moved.
        /// </summary>
        private bool _allowChildItemDrag =true;

        /// <summary>
        /// Gets or sets a value indicating whether to allow child drag in parent.
        /// </summary>
        public bool AllowChildItemDrag
        {
            get
            {
                return _allowChildItemDrag;
            }

            set
            {
                _allowChildItemDrag = value;
            }
        }

        #endregion

        #region Empty Constructor
        /// <summary>
        /// Holds the last XML string built by GetPersistenceData.
        /// </summary>
        private string _presistenceData = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINTreeView"/>. 
        /// </summary>
        public GALDALINTreeView()
        {
            // The list must exist before any selection change arrives, because
            // OnSelectedItemChanged and AddItem use it without a null check on most paths.
            this._selectedTreeViewItems = new ObservableCollection<GALDALINTreeViewItem>();

            // Looked up once per instance on the base TreeView type with non-public instance
            // binding flags.
            this.isSelectionChangeActiveProperty = typeof(TreeView).GetProperty("IsSelectionChangeActive",
                BindingFlags.NonPublic | BindingFlags.Instance);
            // Alignment is deferred to Loaded so the initial items are present when it runs.
            this.Loaded += this.GALDALINTreeView_Loaded;
        }

        /// <summary>
        /// GALDALINTreeView  Loaded event handler.
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event parameter, which is the required event argument.</param>
        private void GALDALINTreeView_Loaded(object sender, RoutedEventArgs e)
        {
            // Alignment runs only when the first root is a GALDALINTreeViewItem, so plain items are
            // left untouched.
            if ((this.Items.Count > 0) && (this.Items[0] is GALDALINTreeViewItem))
            {
                // The same Items collection is passed as both arguments.
                TreeViewUtility.AlignTreeViewItems(this.Items, this.Items);
            }
        }
     
        /// <summary>
        /// GALDALINTreeView Items Changed  event handler.
        /// </summary>
        /// <param name="e">Event parameter, which is the required event argument.</param>
        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Calls the base first so the collection change is fully applied before alignment
            // reads Items.
            base.OnItemsChanged(e);
            // Only additions realign; removals, moves and resets leave the layout as it is.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add && this.Items.Count > 0 && this.Items[0] is GALDALINTreeViewItem)
            {
                var firstItem = this.Items[0] as GALDALINTreeViewItem;
                if (firstItem != null && firstItem.Items.Count > 0)
                {
                    // Alignment is skipped when the first root's first child is a nested
                    // GALDALINTreeView or a GALDALINCheckBox.
                    if (firstItem.Items[0] is GALDALINTreeView || firstItem.Items[0] is GALDALINCheckBox)
                    {
                        return;
                    }
                }

                TreeViewUtility.AlignTreeViewItems(this.Items, this.Items);
            }
        }

        /// <summary>
        /// Add Selected item to GALDALINTreeView
        /// </summary>
        /// <param name="newItem">Newly selected item</param>
        public void AddItem(GALDALINTreeViewItem newItem)
        {
            // Keeps the list free of duplicates; the anchor moves to newItem even when it was
            // already listed.
            if (!this._selectedTreeViewItems.Contains(newItem))
            {
                this._selectedTreeViewItems.Add(newItem);
            }

            this._prevItem = newItem;
        }

        /// <summary>
        /// Remove Selected item from GALDALINTreeView
        /// </summary>
        /// <param name="tvItem">Newly selected item or already selected item</param>
        public void RemoveItem(GALDALINTreeViewItem tvItem)
        {
            // The removed item becomes the anchor, so a following Shift-click ranges from it.
            if (this._selectedTreeViewItems.Contains(tvItem))
            {
                this._selectedTreeViewItems.Remove(tvItem);
            }

            this._prevItem = tvItem;
        }

        /// <summary>
        /// Returns Persistence data serialized in XML format
        /// </summary>
        /// <returns>XML string containing persistence data</returns>
        public string GetPersistenceData()
        {
            // Roots that are not TreeViewItem containers, such as plain data objects, are skipped
            // and leave no record.
            GALDALINTreeViewDataCollection datacollection = new GALDALINTreeViewDataCollection();
            if (this.Items.Count > 0)
            {
                for (int count = 0; count < this.Items.Count; count++)
                {
                    TreeViewItem rootitem = this.Items[count] as TreeViewItem;
                    if (rootitem == null)
                    {
                        continue;
                    }

                    // Each root contributes one record holding its whole subtree, built by
                    // GetItemData.
                    datacollection.TreeViewDataColletion.Add(GetItemData(rootitem));
                }
            }

            // Serializes with the collection's runtime type and caches the string before returning
            // it.
            this._presistenceData = Utility.XMLSerialize(datacollection, datacollection.GetType());
            return this._presistenceData;
        }

        /// <summary>
        /// Returns persistence data as an object.
        /// </summary>
        /// <returns>Collection containing persistence data</returns>
        public GALDALINTreeViewDataCollection GetObjectPersistenceData()
        {
            // Builds the same record tree as GetPersistenceData but returns it without
            // serializing.
            GALDALINTreeViewDataCollection datacollection = new GALDALINTreeViewDataCollection();
            if (this.Items.Count > 0)
            {
                for (int count = 0; count < this.Items.Count; count++)
                {
                    TreeViewItem rootitem = this.Items[count] as TreeViewItem;
                    if (rootitem == null)
                    {
                        continue;
                    }

                    datacollection.TreeViewDataColletion.Add(GetItemData(rootitem));
                }
            }

            return datacollection;
        }

        /// <summary>
        /// Applies Persistence data to the GALDALINTreeView
        /// </summary>
        /// <param name="value">String containing persistence data in XML format</param>
        public void SetPersistence(string value)
        {
            // A null or empty string leaves the tree unchanged.
            if (!string.IsNullOrEmpty(value))
            {
                GALDALINTreeViewDataCollection datacollection = new GALDALINTreeViewDataCollection();
                // The as-cast yields null if the deserialized object is not a
                // GALDALINTreeViewDataCollection.
                datacollection = Utility.XMLDeSerialize(value, typeof(GALDALINTreeViewDataCollection)) as GALDALINTreeViewDataCollection;
                // Each root is matched to a saved record by Name; roots with no match keep their
                // current state. For example, saved records A and B against roots A and C restore
                // only A.
                for (int count = 0; count < this.Items.Count; count++)
                {
                    TreeViewItem rootItem = this.Items[count] as TreeViewItem;
                    if (rootItem == null)
                    {
                        continue;
                    }

                    GALDALINTreeViewData itemData = GetGALDALINTreeViewData(rootItem, datacollection);
                    if (itemData != null)
                    {
                        ApplyItemData(rootItem, itemData);
                    }
                }
            }
        }

        /// <summary>
        /// Apply Persistence
        /// </summary>
        /// <param name="datacollecton">GALDALINTreeViewDataCollection datacollecton </param>
        public void SetPersistence(GALDALINTreeViewDataCollection datacollecton)
        {
            // Same restore as the string overload, starting from an already built collection; a
            // null collection does nothing.
            if (datacollecton != null)
            {
                for (int count = 0; count < this.Items.Count; count++)
                {
                    TreeViewItem rootItem = this.Items[count] as TreeViewItem;
                    if (rootItem == null)
                    {
                        continue;
                    }

                    GALDALINTreeViewData itemData = GetGALDALINTreeViewData(rootItem, datacollecton);
                    if (itemData != null)
                    {
                        ApplyItemData(rootItem, itemData);
                    }
                }
            }
        }

        /// <summary>
        /// Raises the Selected Item Changed Event.
        /// </summary>
        /// <param name="e">Event Information</param>
        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            // The multi-selection path handles every non-null new value while multi-selection is
            // on.
            if (this.AllowMultipleSelection && e.NewValue != null)
            {
                GALDALINTreeViewItem newItem = e.NewValue as GALDALINTreeViewItem;
                // Held true for the whole branch so the IsSelected changes below are made while
                // the base TreeView treats a selection change as in progress.
                this.isSelectionChangeActiveProperty.SetValue(this, true, null);
                // Ctrl-click toggles a single item in or out of the list.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    // Ctrl multi-selection needs GALDALINTreeViewItem containers; any other
                    // selected value throws here.
                    if (!(e.NewValue is GALDALINTreeViewItem))
                    {
                        throw new InvalidOperationException("GALDALINTreeViewItem should added to the GALDALINTreeView in order to enable Multiple Selection.");
                    }

                    // Adding a new item re-marks the previous anchor as selected so it stays
                    // highlighted next to the newly selected item, then makes the new item the
                    // anchor.
                    if (newItem != null && !this._selectedTreeViewItems.Contains(newItem))
                    {
                        if (this._prevItem != null)
                        {
                            this._prevItem.IsSelected = true;
                        }

                        this._selectedTreeViewItems.Add(newItem);
                        this._prevItem = newItem;
                    }
                    else if (newItem == null && this._prevItem != null)
                    {
                        this._selectedTreeViewItems.Remove(this._prevItem);
                        this._prevItem = null;
                    }
                    else if (this._selectedTreeViewItems.Contains(newItem))
                    {
                        newItem.IsSelected = false;
                        this._selectedTreeViewItems.Remove(newItem);
                        if (this._prevItem != null)
                        {
                            this._prevItem.IsSelected = true;
                        }

                        this._prevItem = null;
                    }
                }
                else if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                {
                    this.ItemSelectionOnShiftKey(newItem);
                }
                else
                {
                    // Plain click: every listed item other than the new one is deselected and the
                    // list is emptied. For example, with list [A, B] and a click on C, A and B are
                    // deselected and the list becomes [C] with C as the anchor.
                    while (this._selectedTreeViewItems.Count > 0)
                    {
                        GALDALINTreeViewItem firstItem = this._selectedTreeViewItems[0];
                        if (firstItem.IsSelected && firstItem != newItem)
                        {
                            firstItem.IsSelected = false;
                        }

                        this._selectedTreeViewItems.RemoveAt(0);
                    }

                    if (newItem != null && !this._selectedTreeViewItems.Contains(newItem))
                    {
                        this._selectedTreeViewItems.Add(newItem);
                    }

                    this._prevItem = newItem;
                }

                // Cleared after all IsSelected changes above are done.
                this.isSelectionChangeActiveProperty.SetValue(this, false, null);
            }
            else
            {
                // In multi-selection mode a null new value means something was deselected.
                if (this.AllowMultipleSelection && e.NewValue == null)
                {
                    GALDALINTreeViewItem oldItem = e.OldValue as GALDALINTreeViewItem;
                    // If the tree has no selected item left, the whole list and the anchor are
                    // cleared; otherwise only the old item is removed and unmarked.
                    if (this.SelectedItem == null && this._selectedTreeViewItems != null)
                    {
                        this._selectedTreeViewItems.Clear();
                        this._prevItem = null;
                    }
                    else
                    {
                        if (oldItem != null && this._selectedTreeViewItems != null)
                        {
                            this._selectedTreeViewItems.Remove(oldItem);
                            oldItem.IsSelected = false;
                            this._prevItem = null;
                        }
                    }
                }
                else
                {
                    // Single-selection mode with a new value.
                    if (!this.AllowMultipleSelection && e.NewValue != null)
                    {
                        GALDALINTreeViewItem newItem = e.NewValue as GALDALINTreeViewItem;
                        // In single selection the list always holds at most the current item. It
                        // is replaced only when the new value is a GALDALINTreeViewItem that is not
                        // already in the list.
                        if (this._selectedTreeViewItems != null && !this._selectedTreeViewItems.Contains(newItem) && newItem != null)
                        {
                            this._selectedTreeViewItems.Clear();
                            this._selectedTreeViewItems.Add(newItem);
                        }
                    }
                }
            }

            // The base call comes last, so SelectedItemChanged subscribers see the list already
            // updated.
            base.OnSelectedItemChanged(e);
        }

        /// <summary>
        /// GALDALINTreeView Preview Mouse LeftButton Down event handler.
        /// </summary>
        /// <param name="e">Event parameter, which is the required event argument.</param>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Hit-tests at the pointer position to find the element under the press.
            DependencyObject obj = this.InputHitTest(e.GetPosition(this)) as DependencyObject;

            // Resolves to the enclosing GALDALINTreeViewItem or null; GetTreeViewItem returns
            // nothing else, so the cast cannot fail.
            this._moveItem = (GALDALINTreeViewItem)this.GetTreeViewItem(obj);
            // For items with no expander that have a text box: a visible text box gets normal
            // click handling with no toggle or drag; otherwise a click toggles expansion when the
            // item has children.
            if (this._moveItem != null && !this._moveItem.ShowExpander && this._moveItem.GetTextBox != null)
            {
                if (this._moveItem.GetTextBox.Visibility == Visibility.Visible)
                {
                    base.OnPreviewMouseLeftButtonDown(e);
                    return;
                }
                else if (this._moveItem.HasItems)
                {
                    this._moveItem.IsExpanded = !this._moveItem.IsExpanded;
                }
            }

            // Removes any ghost left over from an earlier press before a new one may be created.
            this.RemoveAdorner();

            if (this.AllowDragAndDrop)
            {
                // Drop is enabled only for the length of this handler; DoDragDrop below blocks
                // until the drag ends, so the drag handlers run while AllowDrop is true, and it is
                // turned off again afterwards.
                this.AllowDrop = true;
                // A drag starts at the press itself, without waiting for pointer movement, and
                // only when fewer than two items are selected.
                if (this._selectedTreeViewItems.Count < 2 && this._moveItem != null)
                {
                    // Stores the press point relative to the item so the ghost can keep that
                    // offset while moving.
                    this._initialPoint = e.MouseDevice.GetPosition(this._moveItem);
                    this._layer = AdornerLayer.GetAdornerLayer(this._moveItem);
                    // The ghost is painted from the row's dock panel, or from its grid if there is
                    // no panel; with neither, no drag starts.
                    DockPanel rowPanel = this._moveItem.GetDockPanel;
                    Grid grid = this._moveItem.GetGrid;
                    if (rowPanel != null)
                    {
                        // A VisualBrush renders the row's current appearance, and the adorner is
                        // sized to the row's rendered size.
                        VisualBrush brush = new VisualBrush(rowPanel);
                        this._adorner = new DragAndDropAdorner(this._moveItem, rowPanel.RenderSize, brush);
                        this._adorner.Opacity = 0.8;
                        this._adorner.SetPosition(this._initialPoint.X, this._initialPoint.Y);
                        this._layer.Add(this._adorner);

                        // The pressed item is the drag data; ChangeDragEffects and OnDrop read it
                        // back with GetData(typeof(GALDALINTreeViewItem)).
                        DragDrop.DoDragDrop(this, this._moveItem, DragDropEffects.Copy | DragDropEffects.Move);
                        // Runs after DoDragDrop returns, whether or not the drop was accepted.
                        this.RemoveAdorner();
                    }
                    else if (grid != null)
                    {
                        VisualBrush brush = new VisualBrush(grid);
                        this._adorner = new DragAndDropAdorner(this._moveItem, grid.RenderSize, brush);
                        this._adorner.Opacity = 0.8;
                        this._adorner.SetPosition(this._initialPoint.X, this._initialPoint.Y);
                        this._layer.Add(this._adorner);
                        DragDrop.DoDragDrop(this, this._moveItem, DragDropEffects.Copy | DragDropEffects.Move);
                        this.RemoveAdorner();
                    }
                }

                // Restores the non-drop state once the synchronous drag has finished.
                this.AllowDrop = false;
            }

            // Forwards the press to the base so normal selection still happens after any drag.
            base.OnPreviewMouseLeftButtonDown(e);
        }

        /// <summary>
        /// GALDALINTreeView Drag Enter event handler.
        /// </summary>
        /// <param name="e">Event parameter, which is the required event argument.</param>
        protected override void OnDragEnter(DragEventArgs e)
        {
            // Moves the ghost first, then vetoes the effect if this target is invalid.
            this.UpdatePosition(e);
            if (this._moveItem != null)
            {
                this.ChangeDragEffects(e);
            }

            base.OnDragEnter(e);
        }

        /// <summary>
        /// GALDALINTreeView Drag Over event handler.
        /// </summary>
        /// <param name="e">Event parameter, which is the required event argument.</param>
        protected override void OnDragOver(DragEventArgs e)
        {
            // Repeats the entry handling on every drag-over so the ghost follows the pointer and
            // the effect follows the current target.
            this.UpdatePosition(e);
            if (this._moveItem != null)
            {
                this.ChangeDragEffects(e);
            }

            base.OnDragOver(e);
        }

        /// <summary>
        /// GALDALINTreeView Drag Leave event handler.
        /// </summary>
        /// <param name="e">Event parameter, which is the required event argument.</param>
        protected override void OnDragLeave(DragEventArgs e)
        {
            // Hides the ghost without removing it; UpdatePosition shows it again when the pointer
            // comes back.
            if (this._adorner != null)
            {
                this._adorner.Visibility = Visibility.Hidden;
            }

            // Effects are reset to allow copy and move; the base handler is not called.
            e.Effects = DragDropEffects.Copy | DragDropEffects.Move;
        }

        /// <summary>
        /// GALDALINTreeView Drop event handler.
        /// </summary>
        /// <param name="e">Event parameter, which is the required event argument.</param>
        protected override void OnDrop(DragEventArgs e)
        {
            // With child dragging disabled the drop is ignored entirely, including ghost removal
            // and selection restore.
            if (!this.AllowChildItemDrag)
            {
                return;
            }

            // Remembers the current selection so it can be re-marked after the item is moved.
            GALDALINTreeViewItem prevItem = this.SelectedItem as GALDALINTreeViewItem;

            this.RemoveAdorner();

            // Reads back the item passed to DoDragDrop; a drop carrying other data is ignored.
            GALDALINTreeViewItem item = e.Data.GetData(typeof(GALDALINTreeViewItem)) as GALDALINTreeViewItem;
            this._dragItem = item;
            if (item == null)
            {
                return;
            }

            // The target is the nearest GALDALINTreeViewItem above the element under the drop
            // point.
            GALDALINTreeViewItem newParent = this.GetTreeViewItem(e.OriginalSource as DependencyObject) as GALDALINTreeViewItem;
            if (newParent == null)
            {
                return;
            }

            // Rejects a drop onto the item itself or into its own subtree, which would create a
            // cycle, a drag of a root item, and a drop onto the item's current parent;
            // ChangeDragEffects applies the same test to show the no-drop cursor.
            if (newParent == item || newParent.IsDescendantOf(item) || item.Parent is TreeView || item.Parent == newParent)
            {
                return;
            }

            // Listeners can set Handled to cancel the move while still getting the selection
            // restore below.
            RoutedEventArgs args = new RoutedEventArgs(PreviewDragDropEvent, newParent);
            this.RaiseEvent(args);

            if (!args.Handled)
            {
                // The item is detached from its current parent before being inserted, because a
                // WPF element can sit in only one logical parent at a time.
                if (item.Parent is GALDALINTreeViewItem)
                {
                    if (newParent != item)
                    {
                        (item.Parent as GALDALINTreeViewItem).Items.Remove(item);
                    }
                }
                else
                {
                    newParent.Items.Remove(item);
                }

                if (newParent != item)
                {
                    // Inserted as the target's first child, and the target is expanded so the
                    // moved item is visible.
                    newParent.Items.Insert(0, item);
                    newParent.IsExpanded = true;
                }
            }

            // Re-marks the item that was selected before the drop.
            if (prevItem != null)
            {
                prevItem.IsSelected = true;
            }

            // Clears the drop context before the base raises its own drop handling.
            this._dragItem = null;
            base.OnDrop(e);
        }

        /// <summary>
        /// Update Position of the Adorner
        /// </summary>
        /// <param name="e">A DragEventArgs that contains information about the Drag event.</param>
        private void UpdatePosition(DragEventArgs e)
        {
            // The ghost offset is the pointer position minus the press offset. For example, a
            // press at (10, 5) in the item and a pointer now at (30, 45) give a ghost at (20, 40).
            if (this._moveItem != null)
            {
                Point pos = e.GetPosition(this._moveItem);
                double left = pos.X - this._initialPoint.X;
                double top = pos.Y - this._initialPoint.Y;
                if (this._adorner != null)
                {
                    this._adorner.Visibility = Visibility.Visible;
                    this._adorner.SetPosition(left, top);
                }
            }
        }

        /// <summary>
        /// Gets the tree view item.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>Returns the GALDALIN Tree view item</returns>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private DependencyObject GetTreeViewItem(DependencyObject obj)
        {
            // Walks up the visual tree one parent at a time. It returns the nearest
            // GALDALINTreeViewItem, or null when the root is reached without one.
            if (obj is GALDALINTreeViewItem || obj == null)
            {
                return obj;
            }
            else
            {
                var parent = VisualTreeHelper.GetParent(obj);
                return this.GetTreeViewItem(parent);
            }
        }

        /// <summary>
        /// Remove Adorner
        /// </summary>
        private void RemoveAdorner()
        {
            // Detaches and forgets the ghost but keeps the layer reference; calling it again with
            // no ghost does nothing.
            if (this._layer != null && this._adorner != null)
            {
                this._layer.Remove(this._adorner);
                this._adorner = null;
            }
        }

        /// <summary>
        /// Change Drag Effects
        /// </summary>
        /// <param name="e">A DragEventArgs that contains the Drag event information.</param>
        private void ChangeDragEffects(DragEventArgs e)
        {
            // Only ever sets the effect to None; when the data is not a GALDALINTreeViewItem or
            // the pointer is not over one, the incoming effects stay as they are.
            var item = e.Data.GetData(typeof(GALDALINTreeViewItem)) as GALDALINTreeViewItem;
            if (item == null)
            {
                return;
            }

            var newParent = this.GetTreeViewItem(e.OriginalSource as DependencyObject) as GALDALINTreeViewItem;
            if (newParent != null)
            {
                // Same rejection rules as OnDrop.
                if (newParent == item || newParent.IsDescendantOf(item) || item.Parent is TreeView || item.Parent == newParent)
                {
                    e.Effects = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Gets the tree view item holding the data.
        /// </summary>
        /// <param name="treeviewItem">The root node.</param>
        /// <returns>Returns the Tree View Item</returns>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private TreeViewItem GetGaldalinTreeViewData(TreeViewItem treeviewItem)
        {
            // A null argument returns whatever treeviewdata already holds.
            if (treeviewItem != null)
            {
                // An item with zero or one child is itself the result. With more children, the
                // scan recurses into the first TreeViewItem child that has more than one child. If
                // there is none, the result is the last TreeViewItem child scanned. For example,
                // children A (a leaf) and B (three children) lead into B, while leaf children A
                // and C return C.
                if (treeviewItem.Items.Count > 1)
                {
                    for (int count = 0; count < treeviewItem.Items.Count; count++)
                    {
                        var childTreeViewItem = treeviewItem.Items[count] as TreeViewItem;
                        if (childTreeViewItem != null)
                        {
                            if (childTreeViewItem.Items.Count > 1)
                            {
                                return this.GetGaldalinTreeViewData(childTreeViewItem);
                            }
                            else
                            {
                                this.treeviewdata = childTreeViewItem;
                            }
                        }
                    }
                }
                else
                {
                    this.treeviewdata = treeviewItem;
                }
            }

            return this.treeviewdata;
        }
        
        /// <summary>
        /// Calculate Index of Selected Items
        /// </summary>
        /// <param name="firstItem">first Item</param>
        /// <param name="_newItem">last Item</param>
        /// <param name="firstItemIdx">first item index</param>
        /// <param name="lastItemIdx">last Item index</param>
        private void CalculateIndexofSelectedItems(GALDALINTreeViewItem firstItem, GALDALINTreeViewItem _newItem, out int firstItemIdx, out int lastItemIdx)
        {
            // Each index is either a root position or a position among one root's children,
            // whichever matched last, so the two outputs can refer to different levels. For
            // example, an anchor as child 2 of root 0 and a target as root 3 give 2 and 3. Both
            // stay -1 when an item is not found. Every root is cast to GALDALINTreeViewItem, so any
            // other root type throws.
            firstItemIdx = -1;
            // Both outputs start at -1 so a missing item is detectable.
            lastItemIdx = -1;
            for (int count = 0; count < this.Items.Count; count++)
            {
                // The root-level checks run again on every pass and give the same answer each
                // time; the loop stops early once both indices are set.
                if (this.Items.Contains(firstItem))
                {
                    firstItemIdx = this.Items.IndexOf(firstItem);
                }

                if (this.Items.Contains(_newItem))
                {
                    lastItemIdx = this.Items.IndexOf(_newItem);
                }

                if (firstItemIdx != -1 && lastItemIdx != -1)
                {
                    break;
                }

                // Within each root the children are compared by Equals; a match under a later root
                // overwrites an earlier index.
                for (int childCount = 0; childCount < ((GALDALINTreeViewItem)this.Items[count]).Items.Count; childCount++)
                {
                    GALDALINTreeViewItem child = (GALDALINTreeViewItem)((GALDALINTreeViewItem)this.Items[count]).Items[childCount];
                    if (firstItem.Equals(child))
                    {
                        firstItemIdx = childCount;
                    }

                    if (_newItem.Equals(child))
                    {
                        lastItemIdx = childCount;
                    }
                }
            }
        }

        /// <summary>
        /// Add Child Selected Items
        /// </summary>
        /// <param name="rootItem">Root Item</param>
        private void AddSelectedChildItems(GALDALINTreeViewItem rootItem)
        {
            // Selects and lists every child of the given root without a duplicate check, so a
            // child already in the list is added a second time; every child is cast, so a child of
            // another type throws.
            foreach (GALDALINTreeViewItem child in rootItem.Items)
            {
                child.IsSelected = true;
                _selectedTreeViewItems.Add(child);
            }
        }

        /// <summary>
        /// Add Selected Item
        /// </summary>
        /// <param name="itemToAdd">Item to Add</param>
        private void AddSelectedItem(GALDALINTreeViewItem itemToAdd)
        {
            // An item already in the list is only re-marked as selected, which keeps the list free
            // of duplicates.
            if (_selectedTreeViewItems.Contains(itemToAdd))
            {
                int indexofItem = this._selectedTreeViewItems.IndexOf(itemToAdd);
                this._selectedTreeViewItems[indexofItem].IsSelected = true;
            }
            else
            {
                itemToAdd.IsSelected = true;
                this._selectedTreeViewItems.Add(itemToAdd);
            }
        }

        /// <summary>
        /// Perform Item Selection on Shiftkey.
        /// </summary>
        /// <param name="_newItem">New Selected Item</param>
        private void ItemSelectionOnShiftKey(GALDALINTreeViewItem _newItem)
        {
            // Ranges start from the anchor _prevItem. Nothing happens when the list is empty,
            // there is no anchor, or the anchor is the clicked item. The anchor is not moved, so
            // repeated Shift-clicks all range from the same start.
            int firstItemIdx = -1;
            int lastItemIdx = -1;
            if (_selectedTreeViewItems.Count > 0)
            {
                GALDALINTreeViewItem prevItem = _prevItem as GALDALINTreeViewItem;
                if (prevItem != null && prevItem != _newItem)
                {
                    // Finds both positions, each either among the roots or among one root's
                    // children.
                    CalculateIndexofSelectedItems(prevItem, _newItem, out firstItemIdx, out lastItemIdx);
                    // Anchor and target share a parent that is not the tree itself.
                    if (prevItem.Parent == _newItem.Parent && (!(prevItem.Parent is GALDALINTreeView)) && (!(_newItem.Parent is GALDALINTreeView)))
                    {
                        GALDALINTreeViewItem parent = prevItem.Parent as GALDALINTreeViewItem;
                        if (parent == null)
                        {
                            // With no GALDALINTreeViewItem parent the indices are used as root
                            // positions, walking up or down; equal indices select nothing.
                            if (firstItemIdx < lastItemIdx)
                            {
                                for (int idx = firstItemIdx; idx <= lastItemIdx; idx++)
                                {
                                    if (this.Items[idx] != null && this.Items[idx] is GALDALINTreeViewItem)
                                    {
                                        AddSelectedItem(this.Items[idx] as GALDALINTreeViewItem);
                                    }
                                }
                            }
                            else if (firstItemIdx != lastItemIdx)
                            {
                                for (int idx = firstItemIdx; idx >= lastItemIdx; idx--)
                                {
                                    AddSelectedItem(this.Items[idx] as GALDALINTreeViewItem);
                                }
                            }
                        }
                        else
                        {
                            // Selects siblings between the two positions inclusive in either
                            // direction. For example, anchor at 1 and target at 4 select 1 through
                            // 4, anchor at 4 and target at 1 select 4 down to 1, and equal
                            // positions select nothing.
                            if (firstItemIdx < lastItemIdx)
                            {
                                for (int idx = firstItemIdx; idx <= lastItemIdx; idx++)
                                {
                                    AddSelectedItem(parent.Items[idx] as GALDALINTreeViewItem);
                                }
                            }
                            else if (firstItemIdx != lastItemIdx)
                            {
                                for (int idx = firstItemIdx; idx >= lastItemIdx; idx--)
                                {
                                    AddSelectedItem(parent.Items[idx] as GALDALINTreeViewItem);
                                }
                            }
                        }
                    }
                    else if (prevItem.Parent is GALDALINTreeView && _newItem.Parent is GALDALINTreeView)
                    {
                        // Both items are roots: the roots between them are selected inclusive in
                        // either direction.
                        if (firstItemIdx < lastItemIdx)
                        {
                            for (int idx = firstItemIdx; idx <= lastItemIdx; idx++)
                            {
                                AddSelectedItem(this.Items[idx] as GALDALINTreeViewItem);
                            }
                        }
                        else if (firstItemIdx > lastItemIdx)
                        {
                            for (int idx = firstItemIdx; idx >= lastItemIdx; idx--)
                            {
                                AddSelectedItem(this.Items[idx] as GALDALINTreeViewItem);
                            }
                        }
                    }
                    else if (prevItem.Parent is GALDALINTreeView)
                    {
                        GALDALINTreeViewItem child = this.Items[firstItemIdx] as GALDALINTreeViewItem;
                        AddSelectedChildItems(child);
                    }
                    else if (_newItem.Parent is GALDALINTreeView)
                    {
                        GALDALINTreeViewItem child = this.Items[lastItemIdx] as GALDALINTreeViewItem;
                        AddSelectedChildItems(child);
                    }
                    else
                    {
                        // Both are children of different roots; the range runs across the roots
                        // between their parents.
                        GALDALINTreeViewItem prevParent = prevItem.Parent as GALDALINTreeViewItem;
                        int parentItemIdx1 = this.Items.IndexOf(prevParent);
                        GALDALINTreeViewItem newParent = _newItem.Parent as GALDALINTreeViewItem;
                        int parentItemIdx2 = this.Items.IndexOf(newParent);
                        // Anchor's parent at or after the target's: the target's root adds
                        // children from the target to its end, roots in between add all children,
                        // and the anchor's root adds children 0 through the anchor. For example, a
                        // target at child 2 of root 0 and an anchor at child 1 of root 2 select
                        // root 0 children 2 onward, all of root 1, and root 2 children 0 and 1.
                        if ((parentItemIdx1 >= parentItemIdx2) && parentItemIdx2 >= 0)
                        {
                            for (int idx = parentItemIdx2; idx <= parentItemIdx1; idx++)
                            {
                                GALDALINTreeViewItem parentItem = this.Items[idx] as GALDALINTreeViewItem;
                                int counter = 0;
                                if (idx == parentItemIdx1)
                                {
                                    counter = firstItemIdx;
                                    for (int childIdx = 0; childIdx <= counter; childIdx++)
                                    {
                                        AddSelectedItem(parentItem.Items[childIdx] as GALDALINTreeViewItem);
                                    }
                                }

                                if (idx > parentItemIdx2 && idx < parentItemIdx1)
                                {
                                    counter = 0;
                                    for (int childIdx = counter; childIdx < parentItem.Items.Count; childIdx++)
                                    {
                                        AddSelectedItem(parentItem.Items[childIdx] as GALDALINTreeViewItem);
                                    }
                                }
                                else if (idx == parentItemIdx2)
                                {
                                    for (int childIdx = lastItemIdx; childIdx < parentItem.Items.Count; childIdx++)
                                    {
                                        AddSelectedItem(parentItem.Items[childIdx] as GALDALINTreeViewItem);
                                    }
                                }
                            }
                        }
                        else if (parentItemIdx1 < parentItemIdx2)
                        {
                            for (int idx = 0; idx < this.Items.Count; idx++)
                            {
                                GALDALINTreeViewItem parentItem = this.Items[idx] as GALDALINTreeViewItem;
                                if (idx < parentItemIdx2)
                                {
                                    int counter = 0;
                                    if (idx == parentItemIdx1)
                                    {
                                        counter = firstItemIdx;
                                    }

                                    for (int childIdx = counter; childIdx < parentItem.Items.Count; childIdx++)
                                    {
                                        GALDALINTreeViewItem child = parentItem.Items[childIdx] as GALDALINTreeViewItem;
                                        AddSelectedItem(child);
                                    }
                                }
                                else if (idx == parentItemIdx2)
                                {
                                    for (int childIdx = 0; childIdx < parentItem.Items.Count; childIdx++)
                                    {
                                        if (childIdx <= lastItemIdx)
                                        {
                                            GALDALINTreeViewItem child = parentItem.Items[childIdx] as GALDALINTreeViewItem;
                                            AddSelectedItem(child);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion Multiple Item Selection Handler
       
        #region Persistence
        /// <summary>
        /// Gets Item Data.
        /// </summary>
        /// <param name="item">TreeViewItem.</param>
        /// <returns>Returns serialized galdalin tree view data.</returns>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private GALDALINTreeViewData GetItemData(TreeViewItem item)
        {
            // Records Name, expansion and selection, then recurses into TreeViewItem children;
            // other child types are skipped. Name is the only key used on restore, so it must be
            // set and distinct among siblings.
            GALDALINTreeViewData itemData = new GALDALINTreeViewData();
            try
            {
                itemData.Name = item.Name;
                itemData.ISExpanded = item.IsExpanded;
                itemData.ISSelected = item.IsSelected;
                for (int count = 0; count < item.Items.Count; count++)
                {
                    var childItem = item.Items[count] as TreeViewItem;
                    if (childItem == null)
                    {
                        continue;
                    }

                    GALDALINTreeViewData childItemData = GetItemData(childItem);
                    if (childItemData != null)
                    {
                        itemData.TreeViewDataList.Add(childItemData);
                    }
                }
            }
            catch (Exception ex)
            {
                // Writes the message to the console and rethrows with `throw;`, which keeps the
                // original stack trace.
                Console.Write(ex.Message);
                throw;
            }

            return itemData;
        }

        /// <summary>
        /// Gets galdalin tree view data.
        /// </summary>
        /// <param name="item">TreeViewItem.</param>
        /// <param name="datacollecton">Galdalin Tree View Data Collection.</param>
        /// <returns>Returns GALDALINTree view Data.</returns>
        private GALDALINTreeViewData GetGALDALINTreeViewData(TreeViewItem item, GALDALINTreeViewDataCollection datacollecton)
        {
            // Returns the first record whose Name equals the item's Name, or null; with duplicate
            // names the first record wins.
            GALDALINTreeViewData itemData = null;
            foreach (GALDALINTreeViewData data in datacollecton.TreeViewDataColletion)
            {
                if (data.Name == item.Name)
                {
                    itemData = data;
                    return itemData;
                }
            }

            return itemData;
        }

        /// <summary>
        /// Child-level lookup used by ApplyItemData; it searches only the saved children of the
        /// matched parent, so names are resolved per level.
        /// </summary>
        private GALDALINTreeViewData GetGALDALINTreeViewData(TreeViewItem treeviewitem, List<GALDALINTreeViewData> galdalinTreeViewDatalist)
        {
            GALDALINTreeViewData itemData = null;
            foreach (GALDALINTreeViewData data in galdalinTreeViewDatalist)
            {
                if (data.Name == treeviewitem.Name)
                {
                    itemData = data;
                    return itemData;
                }
            }

            return itemData;
        }

        /// <summary>
        /// Applies Item Data.
        /// </summary>
        /// <param name="item">Tree View Item.</param>
        /// <param name="itemData">galdalin tree view data.</param>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private void ApplyItemData(TreeViewItem item, GALDALINTreeViewData itemData)
        {
            try
            {
                // Applies expansion before selection, then recurses into each TreeViewItem child
                // that has a saved record with the same Name; children without one keep their
                // current state.
                item.IsExpanded = itemData.ISExpanded;
                item.IsSelected = itemData.ISSelected;
                for (int count = 0; count < item.Items.Count; count++)
                {
                    var childItem = item.Items[count] as TreeViewItem;
                    if (childItem == null)
                    {
                        continue;
                    }

                    GALDALINTreeViewData childItemData = this.GetGALDALINTreeViewData(childItem, itemData.TreeViewDataList);
                    if (childItemData != null)
                    {
                        this.ApplyItemData(childItem, childItemData);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and rethrows unchanged.
                Console.Write(ex.Message);
                throw;
            }
        }

        #endregion Presistence

        #region IDisposable
        /// <summary>
        /// Implements the interface's Dispose method.
        /// </summary>
        public void Dispose()
        {
            // Standard dispose pattern; finalization is suppressed because cleanup has already
            // run.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// To Release unmanaged resources
        /// </summary>
        /// <param name="disposing">Disposing will be true, when called from the Dispose() method</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes every item from the tree.
                if (this.Items != null && this.Items.Count > 0)
                {
                    this.Items.Clear();
                }

                if (this._prevItem != null)
                {
                    this._prevItem = null;
                }

                if (this._layer != null)
                {
                    this._layer = null;
                }

                if (this.treeviewdata != null)
                {
                    this.treeviewdata = null;
                }

                if (this._adorner != null)
                {
                    this._adorner = null;
                }

                if (this._moveItem != null)
                {
                    this._moveItem = null;
                }

                // After this, SelectedItems returns null and selection handling that uses the list
                // can no longer run.
                if (this._selectedTreeViewItems != null)
                {
                    this._selectedTreeViewItems = null;
                }

                // Drops command bindings and the applied style as the last step of disposal.
                this.CommandBindings.Clear();
                this.Style = null;
            }
        }
        #endregion
    }
}
