using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdalin.TrialBalance.BL.ImportExternal.Common;
using Galdalin.TrialBalance.BL.ImportExternal.Syvofen;
using Galdalin.TrialBalance.Infrastructure;
using Xunit;

namespace Galdalin.TrialBalance.BL.ImportExternal.Tests
{
    // The shared part of the external (Syvofen, CSA) imports: the grouping tree built from the external file's
    // grouping rows, the mapping of Syvofen grouping lists to engagement lists, the renaming of lists whose name
    // the engagement already has, and the linking of imported accounts to groupings. The importers derive from
    // ExternalImport; this one gives the tests the same protected members.
    public class ExternalImportTests
    {
        /// <summary>
        /// Exposes ExternalImport's protected members so the shared logic is tested without an
        /// importer.
        /// </summary>
        private sealed class Import : ExternalImport
        {
            /// <summary>
            /// The lists are set directly; no external file is read.
            /// </summary>
            public Import(params IGroupingListInfo[] lists) { _groupingLists = new List<IGroupingListInfo>(lists); }
            public void AddRow(IGroupingListInfo list, int level, string index, string description)
                => AddGroupingNode(list, level, GroupingIdentity.CreateFromGroupingIndex(index), description);
            public DataTable GroupingListTable { set { m_TargetGroupingListTable = value; } }
            public DataTable AcctLinksTable { get { return m_TargetAcctLinksTable; } set { m_TargetAcctLinksTable = value; } }
            public void Assign(GroupingListInfoModel list, int accountIntId, string index) => UpdateOneGroupingAssignment(list, accountIntId, index);
            /// <summary>
            /// 0 is the value returned when the table has no rows.
            /// </summary>
            public static int MaxUid(DataTable table) => GetColumnMax(table, "UID", 0);
        }

        private sealed class Lookup : IGetEngagementGroupingListFullName
        {
            /// <summary>
            /// "115" stands for the accounting list; any other code gets a name built from it, such
            /// as "List 238" for list "5".
            /// </summary>
            public string GetEngagementGroupingListFullName(string lookup) => lookup == "115" ? "Accounting" : "List " + lookup;
        }

        [Fact]
        public void GroupingRowsBuildTheTree()
        {
            var list = new SyvofenGroupingListInfo("M", new Lookup());
            var import = new Import(list);

            import.AddRow(list, 1, "a1", "Cash");
            import.AddRow(list, 2, "a1.1", "");            // subgroup of a1, blank description numbered
            import.AddRow(list, 2, "b2.5", "Orphan");      // no root b2: becomes a root
            import.AddRow(list, 1, "", "Ignored");         // no index: dropped

            // An index with no text is dropped, so only three nodes are stored.
            Assert.Equal("a1", list.FirstGroup.EngagementGroupingIdentity.GroupIndex);
            // A blank description gets a numbered placeholder instead.
            Assert.Equal("Missing Description 01", list.FirstGroup.FirstSubgroup.EngagementGroupingDescription);
            // Roots are chained by Next in the order added; the orphan subgroup becomes the second
            // root.
            Assert.Same(list.LastGroup, list.FirstGroup.Next);
            Assert.Null(list.LastGroup.Next);
            Assert.Equal(3, list.GroupingDictionary.Count);
            // Group lookup ignores case ("A1" finds a1) and does not match a partial index ("1").
            Assert.Same(list.FirstGroup, ExternalImport.FindGroupByGroupIndex(list, "A1"));
            Assert.Same(list.LastGroup, ExternalImport.FindGroupByGroupIndex(list, "b2"));
            Assert.Null(ExternalImport.FindGroupByGroupIndex(list, "1"));
            // Indexes differing only in case collide, so adding A1 after a1 throws.
            Assert.Throws<ArgumentException>(() => import.AddRow(list, 1, "A1", "Same index"));
        }

        [Fact]
        public void SyvofenListsMapToEngagementLists()
        {
            var lookup = new Lookup();
            var accounting = new SyvofenGroupingListInfo("M", lookup);
            var group5 = new SyvofenGroupingListInfo("5", lookup);
            var gifi = new SyvofenGroupingListInfo("GIFI", lookup);
            // List codes are case-sensitive: "gifi" is unknown though "GIFI" maps.
            var unknown = new SyvofenGroupingListInfo("gifi", lookup);

            Assert.Equal(("Accounting", "AC_NO2"), (accounting.EngagementGroupingListFullName, accounting.AccountGroupMapField));
            Assert.Equal(("List 238", "GROUP5"), (group5.EngagementGroupingListFullName, group5.AccountGroupMapField));
            Assert.Equal(("GIFI", "GIFI"), (gifi.EngagementGroupingListBaseName, gifi.AccountGroupMapField));
            Assert.Null(unknown.EngagementGroupingListFullName);
            Assert.Null(unknown.AccountGroupMapField);
            // An unknown list prints as empty and is never converted.
            Assert.Equal(string.Empty, unknown.ToString());
            Assert.True(accounting.ShouldConvert());
            Assert.False(unknown.ShouldConvert());
        }

        [Fact]
        public void ListsNamedAlikeInTheEngagementAreRenamed()
        {
            var lookup = new Lookup();
            var accounting = new SyvofenGroupingListInfo("M", lookup);
            var schedule = new SyvofenGroupingListInfo("1", lookup);
            var unknown = new SyvofenGroupingListInfo("X", lookup);
            var target = new DataTable("GroupingList");
            target.Columns.Add("GrpName", typeof(string));
            target.Rows.Add("Accounting");
            // Accounting and Accounting_01 are both taken, so the rename goes on to _02.
            target.Rows.Add("Accounting_01");
            var import = new Import(accounting, schedule, unknown) { GroupingListTable = target };
            var renames = import.RenameDuplicateGroupingLists();

            Assert.Equal("Accounting_02", accounting.EngagementGroupingListFullName);
            Assert.Equal("List 116", schedule.EngagementGroupingListFullName);
            Assert.Contains("\"Accounting\"", renames);
            Assert.Contains("\"Accounting_02\"", renames);
            // A list keeping its name is not reported as renamed.
            Assert.DoesNotContain("List 116", renames);
            Assert.Equal("Accounting", import.GroupingListNamePairs[0, 0]);
            Assert.Equal("Accounting_02", import.GroupingListNamePairs[0, 1]);
            Assert.Equal("List 116", import.GroupingListNamePairs[1, 1]);
            // The unknown list gets no name pair.
            Assert.Null(import.GroupingListNamePairs[2, 0]);
        }

        private sealed class ApostropheLookup : IGetEngagementGroupingListFullName
        {
            public string GetEngagementGroupingListFullName(string lookup) => "Owner's Equity";
        }

        [Fact]
        public void ListNamesWithAnApostropheAreRenamedLikeAnyOther()
        {
            var equity = new SyvofenGroupingListInfo("M", new ApostropheLookup());
            var target = new DataTable("GroupingList");
            target.Columns.Add("GrpName", typeof(string));
            // An apostrophe in the name must not stop the match: Owner's Equity becomes Owner's
            // Equity_01.
            target.Rows.Add("Owner's Equity");
            var import = new Import(equity) { GroupingListTable = target };

            import.RenameDuplicateGroupingLists();

            Assert.Equal("Owner's Equity_01", equity.EngagementGroupingListFullName);
        }

        // Resetting a list for a new engagement clears the engagement IDs of every node, the subgroups of later
        // groups included, so no ID of the previous engagement is reused.
        [Fact]
        public void ResetClearsTheIdsOfEveryGroupAndSubgroup()
        {
            var list = new SyvofenGroupingListInfo("M", new Lookup());
            var import = new Import(list);
            import.AddRow(list, 1, "a1", "Cash");
            import.AddRow(list, 2, "a1.1", "Petty cash");
            import.AddRow(list, 1, "b2", "Receivables");
            import.AddRow(list, 2, "b2.1", "Trade");
            import.AddRow(list, 2, "b2.2", "Other");
            // Every node gets a nonzero ID so a missed reset shows.
            foreach (var node in list.GroupingDictionary.Values)
                node.EngagementGroupingIntId = 7;

            // Called on the first group only, yet all five nodes must be cleared, the subgroups of
            // b2 included.
            list.FirstGroup.ResetForNewEntity();

            Assert.All(list.GroupingDictionary.Values, node => Assert.Equal(0, node.EngagementGroupingIntId));
        }

        [Fact]
        public void AccountsAreLinkedOnlyToKnownGroupingsOfConvertedLists()
        {
            var lookup = new Lookup();
            var accounting = new SyvofenGroupingListInfo("M", lookup);
            var unknown = new SyvofenGroupingListInfo("X", lookup);
            var links = new DataTable("AcctLinks");
            links.Columns.Add("trialBalanceIntId", typeof(int));
            links.Columns.Add("AccountID", typeof(int));
            links.Columns.Add("GroupingID", typeof(int));
            links.Columns.Add("LastUpdatedDtTm", typeof(DateTime));
            // The trial balance ID 9 is written into every link row.
            var import = new Import(accounting, unknown) { AcctLinksTable = links, TrialBalanceIntId = 9 };
            import.AddRow(accounting, 1, "100", "Cash");
            import.AddRow(unknown, 1, "100", "Cash");
            // The grouping's engagement ID 41 becomes the row's GroupingID.
            accounting.FirstGroup.EngagementGroupingIntId = 41;

            import.Assign(accounting, 5, "100");
            import.Assign(accounting, 6, "999");
            import.Assign(accounting, 7, "");
            import.Assign(unknown, 8, "100");

            var row = Assert.Single(links.Rows.Cast<DataRow>());
            Assert.Equal((9, 5, 41), ((int)row["trialBalanceIntId"], (int)row["AccountID"], (int)row["GroupingID"]));
        }

        [Fact]
        public void NewIdsStartAboveTheHighestLoadedUid()
        {
            var table = new DataTable();
            table.Columns.Add("UID", typeof(int));
            // An empty table gives the default 0; with rows the maximum is found whatever their
            // order, here 7.
            Assert.Equal(0, Import.MaxUid(table));
            table.Rows.Add(3);
            table.Rows.Add(7);
            table.Rows.Add(5);
            Assert.Equal(7, Import.MaxUid(table));
        }
    }
}
