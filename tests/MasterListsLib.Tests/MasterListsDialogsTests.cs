using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace MasterListsLib.Tests
{
    /// <summary>The binder status dialog and the industry types and client groups grids open from their resources.</summary>
    public class MasterListsDialogsTests
    {
        // Editing a status: the dialog takes the row's name and the edit caption from the string table.
        [Fact]
        public void BinderStatusDialogAndListGridsOpenWithTheirLayout()
        {
            DataTable statuses = new DataTable();
            statuses.Columns.Add("Name");
            DataRow row = statuses.Rows.Add("Open");
            var strings = new CommonLib.GaldalinResManager("MasterListsLib.StringTable", typeof(CMasterListsForm).Assembly);
            using (var edit = new EditNewBinderStatusForm(ModifyState.eEdit, row, strings))
            using (var host = new Form())
            {
                var industries = new IndustryTypesCtrl();
                var groups = new ClientGroupsCtrl();
                host.Controls.Add(industries);
                host.Controls.Add(groups);
                edit.Show();
                host.Show();
                Application.DoEvents();
                Assert.Equal("Edit Binder Status", edit.Text);
                Assert.Equal("Open", edit.TypeName);
                Assert.True(edit.ClientRectangle.Contains(edit.Controls["helpBtn"].Bounds));
                Assert.Equal(new Size(400, 300), industries.GridSize);
                Assert.Equal(new Size(400, 300), groups.GridSize);
                edit.Close();
            }
        }
    }
}
