/*
 * Sorts ListViewItem rows by the text of one sub-item column, in the direction set by Order. Each
 * text comparison goes to NumberCaseInsensitiveComparer, so digit-only values compare by value
 * when NumericSort is on. Compare reads SortColumn and Order on every call, so callers can change
 * them between sorts.
 */
using System.Collections;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.Helpers
{
    public class ListViewColumnSorter : IComparer
    {
        private bool NumericSort { get; set; }
        private NumberCaseInsensitiveComparer ObjectCompare;
        private ListViewImageTextComparer FirstObjectCompare;

        /// <summary>
        /// Order starts at None here, so Compare returns 0 for every pair until Order is set. The
        /// comparer fields stay null and are created lazily in Compare.
        /// </summary>
        public ListViewColumnSorter(int colIndex, bool numericSort = true)
        {
            SortColumn = colIndex;
            Order = SortOrder.None;
            NumericSort = numericSort;
        }

        public ListViewColumnSorter(bool numericSort = true)
        {
            SortColumn = 0;
            Order = SortOrder.Ascending;
            NumericSort = numericSort;
            ObjectCompare = new NumberCaseInsensitiveComparer(NumericSort);
            FirstObjectCompare = new ListViewImageTextComparer();
        }

        /// <summary>
        /// If either item has fewer than SortColumn + 1 sub-items, the text comparison is skipped
        /// and the pair counts as equal. For example, SortColumn 3 against an item with 2 sub-items
        /// gives 0.
        /// </summary>
        public int Compare(object x, object y)
        {
            int compareResult = 0;
            ListViewItem listviewX, listviewY;
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;
            if (ObjectCompare == null)
            {
                ObjectCompare = new NumberCaseInsensitiveComparer(NumericSort);
            }

            if (FirstObjectCompare == null)
            {
                FirstObjectCompare = new ListViewImageTextComparer();
            }
            // Compare the two items
            if (listviewX.SubItems.Count > SortColumn && listviewY.SubItems.Count > SortColumn)
            {
                compareResult = ObjectCompare.Compare(listviewX.SubItems[SortColumn].Text, listviewY.SubItems[SortColumn].Text);
            }

            // Calculate correct return value based on object comparison
            return Order == SortOrder.Ascending ? compareResult :
                   (Order == SortOrder.Descending ? (-compareResult) : 0);
        }

        public int SortColumn { get; set; }
        public SortOrder Order { get; set; }
    }
}
