using System.Reflection;
using System.Windows.Forms;
using CFRworkpaper;
using Xunit;

namespace CFRworkpaper.Tests
{
    public class CFRworkpaperTests
    {
        private static T Control<T>(Form form, string name)
        {
            return (T)typeof(FormCFRworkpaper).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void SharePathIsChangedOnlyAfterTheChangeIsConfirmed()
        {
            using (var form = new FormCFRworkpaper())
            {
                var confirm = Control<CheckBox>(form, "checkBoxConfirm");
                var modify = Control<Button>(form, "buttonModify");

                confirm.Checked = true;
                Assert.True(modify.Enabled);
                confirm.Checked = false;
                Assert.False(modify.Enabled);
            }
        }

        [Theory]
        [InlineData(@"\\server\share\CFR")]
        [InlineData(@"Z:")]
        [InlineData(@"/srv/cfr")]
        public void PathsNotOnAMappedDriveAreKeptAsChosen(string path)
        {
            Assert.Equal(path, FormCFRworkpaper.GetUNCPath(path));
        }
    }
}
