/*
 * A user control that pairs a text part, cmbSelect, with a two-level tree, tvData, filled from a
 * NameValueCollection. Each distinct non-empty key becomes an expanded top-level node, and its
 * comma-separated values become child nodes. Selecting a node copies its header into
 * DisplayMember, ValueMember and SelectedValue, then raises SelectionChanged with the previous and
 * current items. The coerce callbacks for SelectedItem and SelectedValue accept only values that
 * match child nodes; otherwise they reject the value or clear the selection. PreviewKeyDown adds
 * arrow-key movement across both levels and scrolls the chosen node into view through UI
 * automation.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace MELRILIX.CommonUIFramework.Controls
{
    public partial class GALDALINComboTreeView : UserControl
    {
        #region Data Members

        /// <summary>
        /// Any new value rebuilds the whole tree in OnDataSourceChanged.
        /// </summary>
        public static DependencyProperty DataSourceProperty =
           DependencyProperty.Register("DataSource", typeof(NameValueCollection), typeof(GALDALINComboTreeView),
           new FrameworkPropertyMetadata(OnDataSourceChanged));

        /// <summary>
        /// Writes pass through CoerceSelectedValue; the change callback is empty.
        /// </summary>
        public static DependencyProperty SelectedValueProperty =
            DependencyProperty.Register("SelectedValue", typeof(object), typeof(GALDALINComboTreeView),
            new FrameworkPropertyMetadata(OnSelectedValueChanged, CoerceSelectedValue));

        /// <summary>
        /// Defaults to an empty string; each change is pushed one way into cmbSelect.Text.
        /// </summary>
        public static DependencyProperty TextProperty =
          DependencyProperty.Register("Text", typeof(string), typeof(GALDALINComboTreeView),
          new FrameworkPropertyMetadata(string.Empty, OnTextChanged));

        /// <summary>
        /// WPF does not run the callback for the default false, so the non-editable styling applies
        /// only after an explicit change from true to false.
        /// </summary>
        public static DependencyProperty IsEditableProperty =
           DependencyProperty.Register("IsEditable", typeof(bool), typeof(GALDALINComboTreeView),
           new FrameworkPropertyMetadata(false, OnIsEditableChanged));

        /// <summary>
        /// Filled by OnDataSourceChanged with the top-level headers, in first-seen order.
        /// </summary>
        public static DependencyProperty ParentItemsProperty =
           DependencyProperty.Register("ParentItems", typeof(List<string>), typeof(GALDALINComboTreeView));

        public object SelectedValue
        {
            get { return GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        /// <summary>
        /// Writes pass through CoerceSelectedItem, which accepts only child nodes of the tree.
        /// </summary>
        private static DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(GALDALINComboTreeView),
            new FrameworkPropertyMetadata(OnSelectedItemChanged, CoerceSelectedItem));

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// A plain CLR event raised by RaiseSelectionChangeEvent, using Selector.SelectedEvent only
        /// as the routed-event identity inside the args.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// Has no CLR wrapper; it affects cmbSelect only while IsEditable is true.
        /// </summary>
        private static DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(GALDALINComboTreeView),
            new FrameworkPropertyMetadata(false, OnIsReadOnlyChanged));

        /// <summary>
        /// Overwritten with the selected node's header on each tree selection.
        /// </summary>
        private static readonly DependencyProperty DisplayMemberProperty =
            DependencyProperty.Register("DisplayMember", typeof(string), typeof(GALDALINComboTreeView));


        public string DisplayMember
        {
            get { return (string)GetValue(DisplayMemberProperty); }
            set { SetValue(DisplayMemberProperty, value); }
        }

        /// <summary>
        /// CoerceSelectedValue uses this as the header that an incoming value must match.
        /// </summary>
        private static readonly DependencyProperty ValueMemberProperty =
            DependencyProperty.Register("ValueMember", typeof(string), typeof(GALDALINComboTreeView));

        public string ValueMember
        {
            get { return (string)GetValue(ValueMemberProperty); }
            set { SetValue(ValueMemberProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public NameValueCollection DataSource
        {
            get { return (NameValueCollection)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public List<string> ParentItems
        {
            get { return (List<string>)GetValue(ParentItemsProperty); }
            set { SetValue(ParentItemsProperty, value); }
        }

        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }

        /// <summary>
        /// The item reported as removed in the next SelectionChanged event.
        /// </summary>
        object m_PreviousSelectedItem;
        /// <summary>
        /// This field and m_SelectedValue record the last value passed to the matching coerce
        /// callback, whether or not it is accepted.
        /// </summary>
        object m_SelectedItem;

        object m_SelectedValue;
        #endregion

        #region Constructor

        /// <summary>
        /// Handlers are attached after InitializeComponent, because tvData exists only after the
        /// XAML loads.
        /// </summary>
        public GALDALINComboTreeView()
        {
            InitializeComponent();
            this.tvData.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(tvData_SelectedItemChanged);
            this.PreviewKeyDown += new KeyEventHandler(GALDALINComboTreeView_PreviewKeyDown);
        }
        #endregion

        #region EventHandler

        /// <summary>
        /// Handles Down, Up, Right and Left over a two-level tree and never sets e.Handled, so the
        /// key still reaches the tree. Every node is cast to GALDALINTreeViewItem.
        /// </summary>
        void GALDALINComboTreeView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                // Nothing selected yet: Down picks the first top-level node. Nothing happens if the
                // tree is empty.
                if (tvData.SelectedItem == null)
                {
                    if (tvData.Items.Count > 0)
                        ((GALDALINTreeViewItem)tvData.Items[0]).IsSelected = true;
                }
                else
                {
                    GALDALINTreeViewItem selectedItem = tvData.SelectedItem as GALDALINTreeViewItem;
                    if (selectedItem != null)
                    {
                        int index;
                        if (selectedItem.Parent is GALDALINTreeView) //Level 1
                        {
                            // On an expanded top-level node with children, Down enters its first
                            // child; otherwise it moves to the next top-level node, and on the
                            // last one nothing happens.
                            if (selectedItem.HasItems && selectedItem.IsExpanded)  // if level1 has children and expanded.
                            {
                                ((GALDALINTreeViewItem)selectedItem.Items[0]).IsSelected = true;
                                moveScrollDown(((GALDALINTreeViewItem)selectedItem.Items[0]));
                            }
                            else
                            {
                                // Linear search for the selected node's index among the top-level
                                // nodes.
                                for (index = 0; index < tvData.Items.Count; index++)
                                {
                                    if (((GALDALINTreeViewItem)tvData.Items[index]) == selectedItem && (index + 1) < tvData.Items.Count)
                                    {
                                        ((GALDALINTreeViewItem)tvData.Items[index + 1]).IsSelected = true;
                                        moveScrollDown(((GALDALINTreeViewItem)tvData.Items[index + 1]));
                                        break;
                                    }
                                }
                            }
                        }
                        else
                            // Level 2 total dropdown scroll issue
                            if (selectedItem.Parent is GALDALINTreeViewItem) //Level 2
                            {
                                // For a child node, Down moves to the next sibling. After the last
                                // sibling it moves to the parent's next top-level node: children
                                // c1 and c2 under P2, Down on c2 selects P3, or nothing if P2 is
                                // last.
                                GALDALINTreeViewItem parentItem = (GALDALINTreeViewItem)selectedItem.Parent;
                                if (parentItem != null)
                                {
                                    for (int i = 0; i < (parentItem).Items.Count; i++)
                                    {
                                        if (((GALDALINTreeViewItem)parentItem.Items[i]) == selectedItem)
                                        {
                                            if ((i + 1) < parentItem.Items.Count)
                                            {
                                                ((GALDALINTreeViewItem)parentItem.Items[i + 1]).IsSelected = true;
                                                moveScrollDown(((GALDALINTreeViewItem)parentItem.Items[i + 1]));
                                                break;
                                            }
                                            else
                                            {
                                                for (int j = 0; j < tvData.Items.Count; j++)
                                                {
                                                    if (((GALDALINTreeViewItem)tvData.Items[j]) == parentItem)
                                                    {
                                                        if ((j + 1) < tvData.Items.Count)
                                                        {
                                                            ((GALDALINTreeViewItem)tvData.Items[j + 1]).IsSelected = true;
                                                            moveScrollDown(((GALDALINTreeViewItem)tvData.Items[j + 1]));
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                    }
                }
            }
            else
                if (e.Key == Key.Up)
                {
                    // With nothing selected, Up does nothing.
                    if (tvData.SelectedItem != null)
                    {
                        GALDALINTreeViewItem selectedItem = tvData.SelectedItem as GALDALINTreeViewItem;
                        if (selectedItem != null)
                        {
                            int index;
                            if (selectedItem.Parent is GALDALINTreeView) //Level 1
                            {
                                for (index = 0; index < tvData.Items.Count; index++)
                                {
                                    if (((GALDALINTreeViewItem)tvData.Items[index]) == selectedItem)
                                    {
                                        // Up from a top-level node selects the previous one, or
                                        // that node's last child when it is expanded and has
                                        // children. On the first node the outer break ends the
                                        // search without moving.
                                        if (index > 0)
                                        {
                                            GALDALINTreeViewItem upItem = ((GALDALINTreeViewItem)tvData.Items[index - 1]);
                                            if (upItem.HasItems && upItem.IsExpanded) // if level1 has children and expanded.
                                            {
                                                ((GALDALINTreeViewItem)upItem.Items[upItem.Items.Count - 1]).IsSelected = true;
                                                moveScrollDown(((GALDALINTreeViewItem)upItem.Items[upItem.Items.Count - 1]));
                                            }
                                            else
                                            {
                                                upItem.IsSelected = true;
                                                moveScrollDown(upItem);
                                            }
                                            break;
                                        }
                                        break;
                                    }
                                }
                            }
                            else
                                // Level 2 total dropdown scroll issue
                                if (selectedItem.Parent is GALDALINTreeViewItem) //Level 2
                                {
                                    GALDALINTreeViewItem parentItem = (GALDALINTreeViewItem)selectedItem.Parent;
                                    if (parentItem != null)
                                    {
                                        for (int i = 0; i < parentItem.Items.Count; i++)
                                        {
                                            if (((GALDALINTreeViewItem)parentItem.Items[i]) == selectedItem)
                                            {
                                                // Up from a child selects the previous sibling, and
                                                // from the first child selects the parent.
                                                if (i != 0)
                                                {
                                                    ((GALDALINTreeViewItem)parentItem.Items[i - 1]).IsSelected = true;
                                                    moveScrollDown(((GALDALINTreeViewItem)parentItem.Items[i - 1]));
                                                    break;
                                                }
                                                parentItem.IsSelected = true;
                                                moveScrollDown((parentItem));
                                                break;
                                            }
                                        }
                                    }
                                }
                        }
                    }
                }
                else
                    if (e.Key == Key.Right)
                    {
                        // Right expands a collapsed node that has children, and on an expanded one
                        // selects its first child. Leaf nodes are left alone.
                        if (tvData.SelectedItem != null)
                        {
                            GALDALINTreeViewItem selectedItem = (GALDALINTreeViewItem)tvData.SelectedItem;
                            if (selectedItem.HasItems)
                            {
                                if (!selectedItem.IsExpanded)
                                {
                                    selectedItem.IsExpanded = true;
                                }
                                else
                                {
                                    ((GALDALINTreeViewItem)selectedItem.Items[0]).IsSelected = true;
                                    moveScrollDown(((GALDALINTreeViewItem)selectedItem.Items[0]));
                                }
                            }
                        }
                    }
                    else
                    {
                        // Left moves from a child to its parent and collapses a top-level node.
                        if (e.Key == Key.Left)
                        {
                            if (tvData.SelectedItem != null)
                            {
                                GALDALINTreeViewItem selectedItem = (GALDALINTreeViewItem)tvData.SelectedItem;
                                if (selectedItem.Parent is GALDALINTreeViewItem)
                                {
                                    ((GALDALINTreeViewItem)selectedItem.Parent).IsSelected = true;
                                    moveScrollDown(((GALDALINTreeViewItem)selectedItem.Parent));
                                }
                                else selectedItem.IsExpanded = false;
                            }
                        }
                    }
        }

        /// <summary>
        /// Used for every key direction, not only downward. It asks the item's automation peer for
        /// the ScrollItem pattern and scrolls the item into view when the pattern is available.
        /// </summary>
        private void moveScrollDown(GALDALINTreeViewItem item)
        {
            TreeViewItemAutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(item) as TreeViewItemAutomationPeer;
            IScrollItemProvider provider = peer.GetPattern(PatternInterface.ScrollItem) as IScrollItemProvider;
            if (provider != null) provider.ScrollIntoView();
        }

        /// <summary>
        /// Header text becomes DisplayMember, ValueMember and SelectedValue alike; the item has no
        /// separate value. A cleared selection (NewValue null) is ignored here.
        /// </summary>
        protected internal void tvData_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            GALDALINTreeViewItem treeItemSelected = (GALDALINTreeViewItem)e.NewValue;
            if (treeItemSelected == null)
                return;

            // CoerceSelectedItem never accepts a top-level node: it keeps the old value or clears
            // the selection.
            SelectedItem = treeItemSelected;
            DisplayMember = treeItemSelected.Header.ToString();
            ValueMember = treeItemSelected.Header.ToString();
            // ValueMember was just set to this same header, so CoerceSelectedValue accepts it when
            // some child carries that header.
            SelectedValue = treeItemSelected.Header.ToString();

            // Raised even when the coercions above rejected the new node.
            RaiseSelectionChangeEvent();
        }
        #endregion

        #region DependencyPropertyCallback
        /// <summary>
        /// Clears the tree and rebuilds it. A null DataSource leaves it empty, because
        /// GetTabNamesFromDataDictionary then returns no keys.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "TODO: Review suppression.")]
        private static void OnDataSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var comboBoxTree = (GALDALINComboTreeView)sender;
            GALDALINTreeView trView = comboBoxTree.tvData;
            trView.Items.Clear();
            List<string> parentItemsList = GetTabNamesFromDataDictionary(comboBoxTree.DataSource);
            comboBoxTree.ParentItems = parentItemsList;
            foreach (string item in parentItemsList)
            {
                GALDALINTreeViewItem parent = new GALDALINTreeViewItem();
                parent.IsExpanded = true;
                parent.Header = item;
                // Top-level nodes get an empty Tag, while each child's Tag holds its parent key.
                parent.Tag = "";
                foreach (string multipleItem in comboBoxTree.DataSource.AllKeys)
                {

                    // NameValueCollection joins the values of a repeated key with commas. For
                    // example, adding "Fruit"/"Apple" and then "Fruit"/"Pear" gives "Apple,Pear",
                    // which becomes two children. The parts are not trimmed.
                    if (multipleItem != null && item.Equals(multipleItem))
                    {

                        string[] arrMultipleItem = comboBoxTree.DataSource[multipleItem].Split(',');
                        if (arrMultipleItem.Length > 1)
                        {

                            for (int l = 0; l < arrMultipleItem.Length; l++)
                            {
                                GALDALINTreeViewItem child2 = new GALDALINTreeViewItem();
                                child2.Header = arrMultipleItem[l].ToString();
                                child2.Tag = multipleItem;
                                parent.Items.Add(child2);
                            }
                        }
                        else
                        {
                            GALDALINTreeViewItem child = new GALDALINTreeViewItem();
                            child.Header = comboBoxTree.DataSource[multipleItem];
                            child.Tag = multipleItem;
                            parent.Items.Add(child);
                        }

                    }

                }
                trView.Items.Add(parent);
            }
        }

        /// <summary>
        /// Editable shows a transparent background, an I-beam cursor and no focus visual, and
        /// leaves cmbSelect.IsReadOnly unchanged. Non-editable forces cmbSelect to read-only, greys
        /// the background and applies the KeyboardFocusStyle resource as the focus visual.
        /// </summary>
        private static void OnIsEditableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            bool isEditable = (bool)e.NewValue;

            Style style = null;

            if (sender is GALDALINComboTreeView)
            {
                style = (Style)((GALDALINComboTreeView)sender).FindResource("KeyboardFocusStyle");
            }

            GALDALINComboTreeView comboBoxTreeView = (GALDALINComboTreeView)sender;

            if (isEditable)
            {
                comboBoxTreeView.Background = Brushes.Transparent;
                comboBoxTreeView.Cursor = Cursors.IBeam;
                comboBoxTreeView.FocusVisualStyle = null;
            }

            else
            {
                comboBoxTreeView.cmbSelect.IsReadOnly = true;
                comboBoxTreeView.Background = Brushes.LightGray;
                comboBoxTreeView.Cursor = Cursors.Arrow;
                comboBoxTreeView.FocusVisualStyle = style;
            }
        }

        /// <summary>
        /// A value equal to the current SelectedItem returns UnsetValue, so there is no change and
        /// no event. Otherwise the value must be, by reference, a child of some top-level node; a
        /// match also sets that node's IsSelected. With no match and no SelectedValue the value is
        /// rejected silently. With no match but a SelectedValue set, the selection is cleared,
        /// SelectionChanged is raised and the value becomes null.
        /// </summary>
        private static object CoerceSelectedItem(DependencyObject obj, object value)
        {
            GALDALINComboTreeView ctv = (GALDALINComboTreeView)obj;
            GALDALINTreeView tv = ctv.tvData;

            ctv.m_SelectedItem = value;
            bool hasValue = false;

            if (ctv.SelectedItem != null && ctv.SelectedItem.Equals(value))
            {
                return DependencyProperty.UnsetValue;
            }

            if (value != null && tv.Items != null)
            {
                foreach (object treeVal in tv.Items)
                {
                    foreach (GALDALINTreeViewItem item in ((GALDALINTreeViewItem)treeVal).Items)
                    {
                        if (item == ((GALDALINTreeViewItem)value))
                        {
                            value = item;
                            item.IsSelected = true;
                            hasValue = true;
                            // This break leaves only the inner loop; the outer loop goes on over
                            // the remaining top-level nodes.
                            break;
                        }
                    }
                }
            }
            if (!hasValue && value != null)
            {
                if (ctv.SelectedValue == null)
                {
                    return DependencyProperty.UnsetValue;
                }
                RemoveSelection(ctv);
                ctv.RaiseSelectionChangeEvent();

                value = null;
            }
            return value;
        }

        /// <summary>
        /// A Guid is turned into its string first, and a value equal to the current one returns
        /// UnsetValue.
        /// </summary>
        private static object CoerceSelectedValue(DependencyObject obj, object value)
        {
            GALDALINComboTreeView ctv = (GALDALINComboTreeView)obj;
            GALDALINTreeView tv = ctv.tvData;

            string minLocalValue = string.Empty;
            string valueString = string.Empty;
            valueString = ctv.ValueMember;
            bool hasValue = false;

            if (value is Guid)
                value = (value.ToString());

            ctv.m_SelectedValue = value;

            if (ctv.SelectedValue != null && ctv.SelectedValue.Equals(value))
            {
                return DependencyProperty.UnsetValue;
            }

            // A child header equal to ValueMember is remembered in minLocalValue, and the value
            // passes if it matches that header ignoring case. For example, with ValueMember
            // "Apple" and value "APPLE", reaching child "Apple" sets hasValue. A null value or an
            // empty ValueMember skips the search.
            if (value != null && !string.IsNullOrEmpty(valueString) && tv.Items != null)
            {
                foreach (object treeVal in tv.Items)
                {
                    foreach (GALDALINTreeViewItem item in ((GALDALINTreeViewItem)treeVal).Items)
                    {
                        if (item.Header.ToString() == valueString)
                            minLocalValue = item.Header.ToString();
                        if (value.ToString().ToUpper().Equals(minLocalValue.ToUpper()))
                        {
                            hasValue = true;
                            break;
                        }
                    }
                }
            }
            // When no match is found and a SelectedValue exists, SelectionChanged is raised and
            // the value becomes null. Unlike CoerceSelectedItem, this leaves SelectedItem and the
            // text as they are. With no current SelectedValue, the value is rejected.
            if (!hasValue)
            {
                if (ctv.SelectedValue == null)
                {
                    return DependencyProperty.UnsetValue;
                }
                ctv.RaiseSelectionChangeEvent();
                value = null;
            }
            return value;
        }

        /// <summary>
        /// Both change callbacks are empty; the coerce callbacks do the work.
        /// </summary>
        private static void OnSelectedValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            string text = (string)e.NewValue;
            if ((sender is GALDALINComboTreeView))
            {
                ((GALDALINComboTreeView)sender).cmbSelect.Text = text;
            }
        }

        /// <summary>
        /// Has effect only while IsEditable is true; a non-editable control already forces
        /// cmbSelect to read-only.
        /// </summary>
        private static void OnIsReadOnlyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            bool isReadOnly = (bool)e.NewValue;

            if ((((GALDALINComboTreeView)sender).IsEditable))
            {
                ((GALDALINComboTreeView)sender).cmbSelect.IsReadOnly = isReadOnly;
            }

        }

        /// <summary>
        /// Reports m_PreviousSelectedItem as removed and SelectedItem as added. For example,
        /// selecting A and then B gives removed [A] and added [B]. The previous item is updated
        /// even when no handler is attached.
        /// </summary>
        private void RaiseSelectionChangeEvent()
        {

            if (SelectionChanged != null)
            {
                var itemsRemoved = new List<object>();
                if (m_PreviousSelectedItem != null) itemsRemoved.Add(m_PreviousSelectedItem);

                var itemsAdded = new List<object>();
                if (SelectedItem != null) itemsAdded.Add(SelectedItem);

                SelectionChanged(this, new SelectionChangedEventArgs(Selector.SelectedEvent,
                    itemsRemoved, itemsAdded));
            }
            m_PreviousSelectedItem = SelectedItem;
        }

        /// <summary>
        /// Setting both properties to null runs both coerce callbacks with null.
        /// </summary>
        private static void RemoveSelection(GALDALINComboTreeView ctl)
        {
            ctl.cmbSelect.Text = string.Empty;
            ctl.SelectedItem = null;
            ctl.SelectedValue = null;
        }

        /// <summary>
        /// Enumerating a NameValueCollection yields its keys. Null, empty and repeated keys are
        /// skipped, first-seen order is kept, and a null collection gives an empty list.
        /// </summary>
        private static List<string> GetTabNamesFromDataDictionary(NameValueCollection ColumnsToShow)
        {
            List<string> ddtabnames = new List<string>();

            if (ColumnsToShow != null)
            {
                foreach (string tab in ColumnsToShow)
                {
                    if (tab != null && tab != "" && !ddtabnames.Contains(tab))
                        ddtabnames.Add(tab);
                }
            }

            return ddtabnames;
        }

        #endregion

        /// <summary>
        /// Unselects only the top-level nodes; child nodes are not touched.
        /// </summary>
        protected internal void DeselectAllRecords(GALDALINTreeView ctl)
        {
            if (ctl.Items.Count > 0)
            {
                foreach (var item in ctl.Items)
                {
                    ((GALDALINTreeViewItem)item).IsSelected = false;
                }
            }
        }
    }
}
