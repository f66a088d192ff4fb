using System.Collections;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.Helpers
{
    /// <summary>
    /// Case-insensitive text sort on one column, with no numeric handling, so "10" sorts before
    /// "9".
    /// </summary>
    internal class ListViewColumnSorterAsAlphabet : IComparer
    {
        private CaseInsensitiveComparer ObjectCompare;
        private ListViewImageTextComparer FirstObjectCompare;

        /// <summary>
        /// Leaves the comparers null and Order None; Compare creates the comparers, but until Order
        /// is set every pair compares as equal.
        /// </summary>
        public ListViewColumnSorterAsAlphabet(int colIndex)
        {
            // Initialize the column to the given index
            SortColumn = colIndex;

            // Initialize the sort order to 'none'
            Order = SortOrder.None;
        }

        public ListViewColumnSorterAsAlphabet()
        {
            // Initialize the column to '0'
            SortColumn = 0;

            // Initialize the sort order to 'ascending'
            Order = SortOrder.Ascending;

            // Initialize the CaseInsensitiveComparer object
            ObjectCompare = new CaseInsensitiveComparer();
            FirstObjectCompare = new ListViewImageTextComparer();
        }

        /// <summary>
        /// Returns 0 when either item has fewer subitems than SortColumn + 1, and for every pair
        /// while Order is None.
        /// </summary>
        public int Compare(object x, object y)
        {
            int compareResult = 0;
            ListViewItem listviewX, listviewY;

            // Cast the objects to be compared to ListViewItem objects
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;

            // Needed because the column-index constructor skips this initialisation.
            if (ObjectCompare == null)
                ObjectCompare = new CaseInsensitiveComparer();

            if (FirstObjectCompare == null)
            {
                FirstObjectCompare = new ListViewImageTextComparer();
            }

            // Compare the two items
            if (listviewX.SubItems.Count > SortColumn && listviewY.SubItems.Count > SortColumn)
                compareResult = ObjectCompare.Compare(listviewX.SubItems[SortColumn].Text, listviewY.SubItems[SortColumn].Text);

            // Calculate correct return value based on object comparison
            if (Order == SortOrder.Ascending)
            {
                // Ascending sort is selected, return normal result of compare operation
                return compareResult;
            }
            else
                if (Order == SortOrder.Descending)
            {
                // Descending sort is selected, return negative result of compare operation
                return (-compareResult);
            }
            else
            {
                // Return '0' to indicate they are equal
                return 0;
            }
        }

        public int SortColumn { get; set; }

        public SortOrder Order { get; set; }
    }
}
