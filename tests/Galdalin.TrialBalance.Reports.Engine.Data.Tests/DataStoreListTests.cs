using System.Data;
using System.Linq;
using Xunit;

namespace Galdalin.TrialBalance.Reports.Engine.Data.Tests
{
    public class DataStoreListTests
    {
        private static DataTable Groups()
        {
            var t = new DataTable();
            t.Columns.Add("Cls"); t.Columns.Add("ClsDesc"); t.Columns.Add("Grp"); t.Columns.Add("Acct"); t.Columns.Add("CountAccount");
            return t;
        }

        [Fact]
        public void AddItem_BuildsOneNodePerLevelValue_AndGetRowsSkipsBlankKeys()
        {
            var t = Groups();
            var store = new DataStoreList();
            // Only the first name of the "Cls|ClsDesc" level keys the node; ClsDesc is carried
            // along with it.
            store.AddItem(t.Rows.Add("CA", "Current assets", "10", "1000", "1"), false, "", "Cls|ClsDesc", "Grp", "Acct");
            // Same class and group under a different description: still one CA node and one group
            // 10 node, plus a second account.
            store.AddItem(t.Rows.Add("CA", "ignored", "10", "1010", "1"), false, "", "Cls|ClsDesc", "Grp", "Acct");
            // A "(blank)" group key makes no group node, so GetRows("CA") lists only group 10.
            store.AddItem(t.Rows.Add("CA", "Current assets", "(blank)", "1020", "1"), false, "", "Cls|ClsDesc", "Grp", "Acct");
            store.AddItem(t.Rows.Add("CL", "Current liabilities", "20", "2000", "1"), false, "", "Cls|ClsDesc", "Grp", "Acct");

            Assert.Equal(new[] { "CA", "CL" }, store.GetRows().Select(r => (string)r["Cls"]));
            Assert.Equal(new[] { "10" }, store.GetRows("CA").Select(r => (string)r["Grp"]));
            var accounts = store.GetRows("CA", "10").ToList();
            Assert.Equal(new[] { "1000", "1010" }, accounts.Select(r => (string)r["Acct"]));
            // a deeper node carries the columns of its levels above from its own row
            Assert.Equal("ignored", accounts[1]["ClsDesc"]);
        }

        [Fact]
        public void AddItem_GroupUnderASecondParent_IsACopyWithTheResetValues()
        {
            var t = Groups();
            var store = new DataStoreList();
            // group 10 of class CA sits under two types; its copy under the second type starts its count at 0
            t.Columns.Add("Type");
            // "CountAccount,0" names the column to reset and its value on a copy; true lets a node
            // sit under more than one parent.
            store.AddItem(t.Rows.Add("CA", "", "10", "", "5", "Asset"), true, "CountAccount,0", "Type", "Cls", "Grp");
            store.AddItem(t.Rows.Add("CA", "", "10", "", "5", "Other"), true, "CountAccount,0", "Type", "Cls", "Grp");

            // The first parent keeps the row's own count of 5.
            Assert.Equal("5", store.GetRows("Asset", "CA").Single()["CountAccount"]);
            var copy = store.GetRows("Other", "CA").Single();
            Assert.Equal("0", copy["CountAccount"]);
            Assert.Equal("Other", copy["Type"]);
        }
    }
}
