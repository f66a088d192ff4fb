using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Xunit;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Tests
{
    /// <summary>The ".srs" folder store with the table split in two sections: ids below 10, and the rest.</summary>
    public class SectionedFolderDataAccessLayer : FolderDataAccessLayer
    {
        public SectionedFolderDataAccessLayer(string path) : base(path) { }
        public override int GetSectionCount(string tableName, ISubsetPattern subset) { return 2; }
        /// <summary>
        /// Section 0 holds ids below 10 and every other section number holds ids of 10 and up, so
        /// with two sections each row falls in exactly one.
        /// </summary>
        protected override string GetSectionFilter(string tableName, int section) { return section == 0 ? "id < 10" : "id >= 10"; }
    }

    /// <summary>An XML store, "Store.xml", with the same two sections.</summary>
    public class SectionedStoreDataAccessLayer : XmlDataAccessLayer
    {
        public SectionedStoreDataAccessLayer(string path) : base(path, "Store") { }
        public override int GetSectionCount(string tableName, ISubsetPattern subset) { return 2; }
        protected override string GetSectionFilter(string tableName, int section) { return section == 0 ? "id < 10" : "id >= 10"; }
    }

    public class SectionedDataTests : IDisposable
    {
        private readonly string _source = Path.Combine(Path.GetTempPath(), "sync-src-" + Guid.NewGuid().ToString("N"));
        private readonly string _destination = Path.Combine(Path.GetTempPath(), "sync-dst-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts with empty folders of its
        /// own; Dispose deletes them with their files.
        /// </summary>
        public SectionedDataTests()
        {
            Directory.CreateDirectory(_source);
            Directory.CreateDirectory(_destination);
        }

        public void Dispose()
        {
            Directory.Delete(_source, true);
            Directory.Delete(_destination, true);
        }

        private static DataTable Client(params int[] ids)
        {
            var table = SyncTests.NewTable();
            foreach (var id in ids)
                table.Rows.Add(id, "client " + id, new DateTime(2017, 1, 1));
            table.AcceptChanges();
            return table;
        }

        private static int[] Ids(DataTable table)
        {
            // Sorted so the assertions do not depend on the order a store returns rows in.
            return table.Rows.Cast<DataRow>().Select(r => (int)r["id"]).OrderBy(id => id).ToArray();
        }

        [Fact]
        public void OneWaySyncDeletesDestinationOnlyRowsInALaterSectionWhoseSourceIsEmpty()
        {
            // One file per section. Row 2 is destination-only in section 0, and row 11 is
            // destination-only in section 1, whose source file has no rows.
            Client(1).WriteRecordsetXml(Path.Combine(_source, "client_0.srs"));
            Client().WriteRecordsetXml(Path.Combine(_source, "client_1.srs"));
            Client(1, 2).WriteRecordsetXml(Path.Combine(_destination, "client_0.srs"));
            Client(11).WriteRecordsetXml(Path.Combine(_destination, "client_1.srs"));

            // The last argument makes the sync one-way, so both rows must be deleted, even the one
            // whose source section is empty.
            new Table("client", new IdentifierPatternInt("id"), new ComparisonPatternDate("modified", false),
                new PreservePatternNone(), new PreservePatternNone(), new SubsetPattern(), new SubsetPattern(),
                new SectionedFolderDataAccessLayer(_source), new SectionedFolderDataAccessLayer(_destination)).Sync(true, true, true, true);

            var destination = new SectionedFolderDataAccessLayer(_destination);
            Assert.Equal(new[] { 1 }, Ids(destination.GetData("client", null, null, null, 0)));
            Assert.Empty(Ids(destination.GetData("client", null, null, null, 1)));
        }

        // A section with no file of its own is read from the whole table, with the caller's row check.
        [Fact]
        public void ASectionWithoutItsOwnFileIsReadFromTheWholeTable()
        {
            Client(1, 2, 11).WriteRecordsetXml(Path.Combine(_source, "client.srs"));
            var store = new DataSet();
            store.Tables.Add(Client(1, 2, 11));
            store.WriteXml(Path.Combine(_destination, "Store.xml"), XmlWriteMode.WriteSchema);
            var notTwo = new SubsetPattern { PostExpression = r => (int)r["id"] != 2 };

            // The whole table holds 1, 2 and 11. Section 0's filter keeps 1 and 2, and the
            // PostExpression drops 2, leaving 1. Both store kinds must agree.
            Assert.Equal(new[] { 1 }, Ids(new SectionedFolderDataAccessLayer(_source).GetData("client", notTwo, null, null, 0)));
            Assert.Equal(new[] { 1 }, Ids(new SectionedStoreDataAccessLayer(_destination).GetData("client", notTwo, null, null, 0)));
        }

        [Fact]
        public void ACommitAfterARollbackLeavesTheStoredDataAsItWas()
        {
            var store = new DataSet();
            store.Tables.Add(Client(1, 2));
            store.WriteXml(Path.Combine(_destination, "Store.xml"), XmlWriteMode.WriteSchema);

            var dal = new SectionedStoreDataAccessLayer(_destination);
            dal.BeginTransaction();
            var table = dal.GetData("client");
            table.Rows.Add(3, "client 3", new DateTime(2017, 1, 1));
            // The rollback discards row 3, and the empty transaction after it must not bring it
            // back on commit.
            dal.SaveChanges("client", table);
            dal.RollbackTransaction();
            dal.BeginTransaction();
            dal.CommitTransaction();

            Assert.Equal(new[] { 1, 2 }, Ids(new SectionedStoreDataAccessLayer(_destination).GetData("client")));
        }

        [Fact]
        public void ASchemaUpgradeDropsAColumnTheNewSchemaNoLongerHas()
        {
            var old = Client(1);
            old.Columns.Add("legacy", typeof(string));
            old.WriteRecordsetXml(Path.Combine(_destination, "client.srs"));
            Client().WriteRecordsetXml(Path.Combine(_source, "client.srs"));

            // The source supplies the new schema, and the destination's row keeps its values in
            // the columns both share.
            new FolderDataAccessLayer(_destination).UpdateSchema(new FolderDataAccessLayer(_source), "client");

            var upgraded = new FolderDataAccessLayer(_destination).GetData("client");
            Assert.False(upgraded.Columns.Contains("legacy"));
            Assert.Equal("client 1", upgraded.Rows[0]["name"]);
        }
    }
}
