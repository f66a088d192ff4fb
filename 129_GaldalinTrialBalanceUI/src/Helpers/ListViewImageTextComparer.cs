/*
 * Orders ListViewItems by ImageIndex first and then by item text, using the digit-aware
 * NumberCaseInsensitiveComparer.
 */
using System.Collections;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.Helpers
{
    class ListViewImageTextComparer : IComparer
    {
        private NumberCaseInsensitiveComparer ObjectCompare;


        public ListViewImageTextComparer()
        {
            ObjectCompare = new NumberCaseInsensitiveComparer(true);
        }

        public int Compare(object x, object y)
        {
            ListViewItem i1 = (ListViewItem)x;
            ListViewItem i2 = (ListViewItem)y;
            int compare;
            int imagex = i1.ImageIndex;
            int imagey = i2.ImageIndex;
            // A lower ImageIndex always sorts first, whatever the text. With equal images, the
            // texts "2" and "10" order 2 before 10.
            if (imagex < imagey)
            {
                compare = -1;
            }
            else if (imagex == imagey)
            {
                compare = ObjectCompare.Compare(i1.Text, i2.Text);
            } else compare = 1;
            return compare;
        }
    }
}
