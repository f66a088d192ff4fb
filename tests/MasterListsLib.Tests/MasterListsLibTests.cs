using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using Xunit;

namespace MasterListsLib.Tests
{
    /// <summary>
    /// The binder type list's grid table (which types may be hidden) and the parameters a binder type is saved
    /// with, from rows made here (no database, no form resources).
    /// </summary>
    public class MasterListsLibTests
    {
        [Fact]
        public void TypesNotYetSyncedStayOutOfTheHideList()
        {
            // The unsynced table must be set before rows are added, since AddRow decides each
            // row's flag from it.
            var grid = new CGridDataSet();
            DataTable unsynced = new DataTable();
            unsynced.Columns.Add("bindertypeid", typeof(short));
            unsynced.Rows.Add((short)7);
            grid.SetUnReferenceditems(unsynced);

            // Values go in column order; the first is the binder type id, 7, which is in the
            // unsynced table.
            DataRow kept = grid.AddRow(new ArrayList { (short)7, "Audit", "", "", (short)1, (short)0, (short)0 });
            DataRow free = grid.NewRow();
            free["BinderTypeid"] = (short)8;
            // AddRow overwrites this false: id 8 is not in the unsynced table, so it comes back
            // true.
            free["CanShowInHideList"] = false;
            grid.AddRow(free);

            Assert.False((bool)kept["CanShowInHideList"]);
            Assert.True((bool)free["CanShowInHideList"]);
            Assert.Equal(2, grid.Rows.Count);
            // The lookup by id answers from the same unsynced table.
            Assert.False(grid.CanShowInHideList(7));
            Assert.True(grid.CanShowInHideList(8));
        }

        [Fact]
        public void BinderTypeIsSavedWithItsPeriodsAndSequence()
        {
            DataTable types = new DataTable();
            foreach (string c in new[] { "description", "DCDPeriodStartDateTypeID", "DCDPeriodDays", "RetentionPeriodStartDateTypeID", "RetentionPeriodYears", "Sequence" })
                types.Columns.Add(c);
            // Values stay strings and are passed to the parameters unconverted, so "60" arrives as
            // "60".
            DataRow row = types.Rows.Add("Tax", "2", "60", "3", "7", "4");
            var cmd = new SqlCommand();

            // SetCommandParameters is private and static, hence reflection with a null target.
            typeof(CMasterListsForm).GetMethod("SetCommandParameters", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { cmd, row });

            var names = new ArrayList();
            foreach (SqlParameter p in cmd.Parameters) names.Add(p.ParameterName);
            // One @i_ input per column in column order, with the @o_datemodified output last.
            Assert.Equal(new object[] { "@i_description", "@i_DCDPeriodStartDateTypeID", "@i_DCDPeriodDays", "@i_RetentionPeriodStartDateTypeID", "@i_RetentionPeriodYears", "@i_Sequence", "@o_datemodified" },
                         names.ToArray());
            Assert.Equal("Tax", cmd.Parameters["@i_description"].Value);
            Assert.Equal("60", cmd.Parameters["@i_DCDPeriodDays"].Value);
            Assert.Equal("4", cmd.Parameters["@i_Sequence"].Value);
            Assert.Equal(ParameterDirection.Output, cmd.Parameters["@o_datemodified"].Direction);
        }
    }
}

namespace MasterListsLib.Tests
{
    public class MasterListsFormsTests
    {
        // The master lists object builds both its windows: the binder types window takes its layout, captions and
        // pictures from its resources, the binder statuses window its icon.
        [Fact]
        public void BothMasterListWindowsAreBuiltWithTheirLayout()
        {
            // Building both forms loads their resources; the using blocks dispose them even when
            // an assert fails.
            using (var types = new CMasterListsForm())
            using (var statuses = new CBinderStatusForm())
            {
                Assert.Equal("&New", types.Controls["NewButton"].Text);
                Assert.Equal(new System.Drawing.Point(546, 34), types.Controls["NewButton"].Location);
                Assert.NotNull(((System.Windows.Forms.Button)types.Controls["UpButton"]).Image);
                Assert.NotNull(statuses.Icon);
            }
        }
    }
}
