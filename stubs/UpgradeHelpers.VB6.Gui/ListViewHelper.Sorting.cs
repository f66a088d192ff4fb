// Stands in for UpgradeHelpers.VB6.Gui's ListViewHelper: the VB6 ListView's Sorted, SortKey and SortOrder properties
// held per WinForms ListView, as the trial balance import (009) calls them. Sorting compares the text of the sort
// key's column (0 = the item text).
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace UpgradeHelpers.VB6.Gui
{
    public partial class ListViewHelper : Component
    {
        private readonly Dictionary<ListView, int> _sortKeys = new Dictionary<ListView, int>();
        private readonly Dictionary<ListView, SortOrder> _sortOrders = new Dictionary<ListView, SortOrder>();
        private readonly Dictionary<ListView, bool> _sorted = new Dictionary<ListView, bool>();

        public ListViewHelper() { }

        public ListViewHelper(IContainer container)
        {
            container?.Add(this);
        }

        public void SetSorted(ListView listView, bool sorted)
        {
            _sorted[listView] = sorted;
            Apply(listView);
        }

        public void SetSortKey(ListView listView, int sortKey)
        {
            _sortKeys[listView] = sortKey;
            Apply(listView);
        }

        public void SetSortOrder(ListView listView, SortOrder sortOrder)
        {
            _sortOrders[listView] = sortOrder;
            Apply(listView);
        }

        public SortOrder GetSortOrder(ListView listView) => _sortOrders.TryGetValue(listView, out var order) ? order : SortOrder.Ascending;

        private void Apply(ListView listView)
        {
            if (!_sorted.TryGetValue(listView, out var sorted) || !sorted)
            {
                listView.ListViewItemSorter = null;
                listView.Sorting = SortOrder.None;
                return;
            }
            _sortKeys.TryGetValue(listView, out var key);
            var order = _sortOrders.TryGetValue(listView, out var o) && o != SortOrder.None ? o : SortOrder.Ascending;
            listView.Sorting = order;
            listView.ListViewItemSorter = new ColumnComparer(key, order);
            listView.Sort();
        }

        private sealed class ColumnComparer : IComparer
        {
            private readonly int _column;
            private readonly SortOrder _order;

            public ColumnComparer(int column, SortOrder order)
            {
                _column = column;
                _order = order;
            }

            public int Compare(object x, object y)
            {
                var result = string.Compare(Text((ListViewItem)x), Text((ListViewItem)y), System.StringComparison.CurrentCultureIgnoreCase);
                return _order == SortOrder.Descending ? -result : result;
            }

            private string Text(ListViewItem item) =>
                _column < item.SubItems.Count ? item.SubItems[_column].Text : string.Empty;
        }
    }
}
