using System;
using System.Data;
using System.Reflection;
using Xunit;

namespace Galdalin.TrialBalance.DAL.Tests
{
    public class TBSearchControllerTests
    {
        private static DataTable Table(string[] columns, params object[][] rows)
        {
            var table = new DataTable();
            foreach (var column in columns)
                table.Columns.Add(column, typeof(object));
            foreach (var row in rows)
                table.Rows.Add(row);
            return table;
        }

        private static TBSearchResult Search(RecordingConnection connection, ref TBSearchResultDictionary collection, string type, string index, string vParam1, object vParam2, string vParam3 = "")
        {
            return new TBSearchController().Search(ref collection, type, index, vParam1, vParam2, vParam3, false, connection, 12, null);
        }

        [Fact]
        public void Search_LoadsTheTrialBalancesColumnLinksOnceAndFindsAViewColumn()
        {
            var connection = new RecordingConnection(Table(new[] { "ViewID", "ColumnID", "Sequence" },
                new object[] { 7, 1203, 2 }, new object[] { 7, 1204, DBNull.Value }));
            TBSearchResultDictionary collection = null;

            TBSearchResult found = Search(connection, ref collection, "columnlinks", "PrimaryKey", "7", 1204);
            TBSearchResult second = Search(connection, ref collection, "COLUMNLINKS", "PrimaryKey", "7", 1203);

            Assert.Equal(1204, found.ColumnID);
            Assert.Equal(0, found.Sequence);
            Assert.Equal(2, second.Sequence);
            Assert.Equal(12, collection.TrailBalanceIntID);
            string sql = Assert.Single(connection.Sql);
            Assert.EndsWith("WHERE ViewIntID = 7 AND TrialBalanceIntID = 12", sql);
        }

        [Theory]
        [InlineData("7 OR 1=1")]
        [InlineData("4.5")]
        [InlineData("")]
        public void Search_WritesACallerValueThatIsNoWholeNumberAsNull(string viewId)
        {
            var connection = new RecordingConnection(Table(new[] { "ViewID", "ColumnID", "Sequence" }));
            TBSearchResultDictionary collection = null;

            Search(connection, ref collection, "COLUMNLINKS", "PrimaryKey", viewId, 1);

            Assert.Contains("WHERE ViewIntID = NULL AND TrialBalanceIntID = 12", connection.Sql[0]);
        }

        [Theory]
        [InlineData("19", "exec USP_TB_Bin_TBLinkSelAllAccountBalanceCurrentPeriod @i_iTrialBalanceIntID = 12 ,@i_iBalanceTypePeriodMappingIntId = 19")]
        [InlineData("20", "exec USP_TB_Bin_GetAllAccountBalanceAmount @i_iTrialBalanceIntID = 12 ,@i_iBalanceTypePeriodMappingIntID = 20 ,@i_iTrialBalanceTypeIntID = 3")]
        public void Search_AccountBalancesComeFromTheProcedureForTheMappingAndAreKeyedByNumberAndId(string mappingId, string expectedSql)
        {
            var connection = new RecordingConnection(Table(new[] { "AccountIntID", "AccountCharNo", "Balance" },
                new object[] { 57, "1000", 125.5 }, new object[] { 58, "1010", DBNull.Value }));
            TBSearchResultDictionary collection = null;

            TBSearchResult byNumber = Search(connection, ref collection, "ACCOUNTBALANCE", "PrimaryKey", mappingId, "1|1000", "3");
            TBSearchResult byId = Search(connection, ref collection, "ACCOUNTBALANCE", "PrimaryKey", mappingId, "2|58", "3");

            Assert.Equal(expectedSql, connection.Sql[0]);
            Assert.Equal(125.5, byNumber.Balance);
            Assert.Equal(57, byNumber.UID);
            Assert.Equal(0, byId.Balance);
            Assert.Equal("1010", byId.Account);
        }

        [Fact]
        public void Search_GroupsAreKeyedByLevelAndLookedUpByRootIds()
        {
            var connection = new RecordingConnection(Table(new[] { "UID", "Name", "grpLevel", "RootID1", "RootID2" },
                new object[] { 1, "Assets", 1, "10", DBNull.Value }, new object[] { 2, "Cash", 2, "10", "3" }));
            TBSearchResultDictionary collection = null;

            TBSearchResult top = Search(connection, ref collection, "GROUPING", "Groups", "4", "10");
            TBSearchResult sub = Search(connection, ref collection, "GROUPING", "Groups", "4", "10", "3");
            TBSearchResult missing = Search(connection, ref collection, "GROUPING", "Groups", "4", "10", "9");

            Assert.Contains("where gu.GroupingListIntID = 4  ", connection.Sql[0]);
            Assert.Equal("Assets", top.Name);
            Assert.Equal("Cash", sub.Name);
            Assert.Null(missing);
        }

        // Across trial balances a level 1 group is stored under its RootID1 alone and a deeper one under
        // "GroupingListID|RootID1|RootID2"; a lookup without a second part finds the level 1 group.
        [Fact]
        public void SearchAllTB_FindsATopGroupByItsRootIdAlone()
        {
            var connection = new RecordingConnection(Table(new[] { "UID", "Name", "grpLevel", "RootID1", "RootID2", "GroupingListID" },
                new object[] { 1, "Assets", 1, "10", DBNull.Value, 4 }, new object[] { 2, "Cash", 2, "10", "3", 4 }));
            TBSearchResultDictionary collection = null;
            string type = "GROUPING";

            TBSearchResult top = new TBSearchController().SearchAllTB(ref collection, connection, 12, ref type, "Groups", "10");
            string sql = string.Empty;
            TBSearchResultDictionary loaded = null;
            TBSearchResult sub = new TBSearchController().SearchAllTB(ref collection, connection, 12, "GROUPING", "Groups", "4", 10, "3", ref sql, false, ref loaded);

            Assert.Equal("Assets", top.Name);
            Assert.Equal("Cash", sub.Name);
        }

        [Fact]
        public void Search_AGivenCollectionIsServedWithoutQuerying()
        {
            var connection = new RecordingConnection(Table(new[] { "UID", "Abbrev" }));
            var collection = new TBSearchResultDictionary();
            collection.Add("CA", new TBSearchResult { UID = 5 });

            TBSearchResult found = Search(connection, ref collection, "ACCOUNTCLASS", "Abbrev", "CA", "");

            Assert.Equal(5, found.UID);
            Assert.Empty(connection.Sql);
        }

        // The data layer's balance insert: a balance of 123,456,789 reaches the procedure's amount whole (a single
        // float, about seven digits, rounded it).
        [Fact]
        public void InsertBalance_SendsTheWholeAmountToTheProcedure()
        {
            var connection = new RecordingConnection(Table(new string[0]));
            var layer = new Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer();
            object manager = layer.GetType().GetField("DataManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(layer);
            manager.GetType().GetField("dbConnectionCI").SetValue(manager, connection);

            Assert.Equal(1, layer.InsertBalance(12, 57, 20, 123456789));
            Assert.Equal("USP_TB_Bin_AccountBalanceIns", Assert.Single(connection.Sql));
            Assert.Equal(123456789m, Convert.ToDecimal(connection.LastParameters["@i_iNewBalanceAmount"].Value));
        }
    }
}
