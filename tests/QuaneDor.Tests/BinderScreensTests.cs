using System.Linq;
using System.Windows.Forms;
using QuaneDor.UI;
using Xunit;

namespace QuaneDor.Tests
{
    public class BinderScreensTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        // Job: the Delete Binders window opens from its own resources, with nothing to delete or export
        // before a report lists binders.
        [Fact]
        public void DeleteBindersWindow_OpensWithNothingToDeleteOrExport()
        {
            using (var form = new DeleteBinders())
            {
                Assert.False(Find<Button>(form, "btnDeleteBinders").Enabled);
                Assert.False(Find<Button>(form, "btnExportExcel").Enabled);
            }
        }

        // Job: the warning opens with its text, and deletion is offered only while "I have read" is chosen.
        [Fact]
        public void Warning_OffersDeletionOnlyOnceReadIsChosen()
        {
            using (var form = new WarningMessage())
            {
                Assert.NotEmpty(Find<Label>(form, "label1").Text.Trim());
                var delete = Find<Button>(form, "btnDeleteBinders");
                Assert.False(delete.Enabled);

                Find<RadioButton>(form, "radioRead").Checked = true;
                Assert.True(delete.Enabled);

                Find<RadioButton>(form, "radioNotRead").Checked = true;
                Assert.False(delete.Enabled);
            }
        }
    }
}
