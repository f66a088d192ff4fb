using System.Windows.Forms;
using Galdalin.TrialBalance.UI.Helpers;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class ListViewColumnSorterTests
    {
        [Fact]
        public void Account_numbers_longer_than_an_int_sort_by_value()
        {
            var sorter = new ListViewColumnSorter();
            // Both values are beyond int range, and the leading zeros check that the comparison is
            // by value, not text.
            Assert.True(sorter.Compare(new ListViewItem("12345678901"), new ListViewItem("9")) > 0);
            Assert.True(sorter.Compare(new ListViewItem("0099999999999"), new ListViewItem("100000000000")) < 0);
        }
    }
}
