using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Galdalin.TrialBalance.UI.MVP.GroupingListOptions;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class GroupingListOptionsViewTests
    {
        // The grouping list dialog with an empty grid, as after the user deleted every grouping: closing it (the
        // Close button, the window's X, a shutdown) is let through, and no grouping is reported as the selection.
        [Fact]
        public void Closing_with_no_active_row_is_not_cancelled()
        {
            using (var view = new GroupingListOptionsView())
            {
                view.AttachToPresenter(new GroupingListOptionsPresenter(null, null, view, false, null, null, null));
                var groupings = new DataTable();
                groupings.Columns.Add("Name");
                view.GridDataSource = groupings.DefaultView;

                var closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                typeof(Form).GetMethod("OnFormClosing", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { closing });

                Assert.False(closing.Cancel);
                Assert.Equal(0, view.SelectedIdOnClose);
            }
        }
    }
}
