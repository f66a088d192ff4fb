using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Xunit;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Tests
{
    /// <summary>A folder of ".srs" record set files, one a table, keyed by "id".</summary>
    public class FolderDataAccessLayer : RecordsetXmlDataAccessLayer
    {
        public FolderDataAccessLayer(string path) : base(path) { }
        protected override string GetRecordsetXmlFileName(string tableName) { return tableName + ".srs"; }
        /// <summary>
        /// Every table is keyed by "id", whatever its name.
        /// </summary>
        protected override List<string> GetPrimaryKeyColumnNames(string tableName) { return new List<string> { "id" }; }
    }

    public class SyncTests : IDisposable
    {
        private readonly string _source = Path.Combine(Path.GetTempPath(), "sync-src-" + Guid.NewGuid().ToString("N"));
        private readonly string _destination = Path.Combine(Path.GetTempPath(), "sync-dst-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Old and New are far more than a second apart, because ComparisonPatternDate ties dates
        /// within the same second.
        /// </summary>
        private static readonly DateTime Old = new DateTime(2016, 1, 1, 10, 0, 0);
        private static readonly DateTime New = new DateTime(2017, 1, 1, 10, 0, 0);

        public SyncTests()
        {
            Directory.CreateDirectory(_source);
            Directory.CreateDirectory(_destination);
        }

        public void Dispose()
        {
            Directory.Delete(_source, true);
            Directory.Delete(_destination, true);
        }

        /// <summary>
        /// Shared with SectionedDataTests. id and modified may not be null: id is the key, and
        /// modified is the column ComparisonPatternDate reads in the syncs.
        /// </summary>
        internal static DataTable NewTable()
        {
            var table = new DataTable("client");
            table.Columns.Add("id", typeof(int)).AllowDBNull = false;
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("modified", typeof(DateTime)).AllowDBNull = false;
            table.PrimaryKey = new[] { table.Columns["id"] };
            return table;
        }

        private static void Write(string folder, params object[][] rows)
        {
            var table = NewTable();
            foreach (var row in rows)
                table.Rows.Add(row);
            table.AcceptChanges();
            table.WriteRecordsetXml(Path.Combine(folder, "client.srs"));
        }

        private static Dictionary<int, string> Read(string folder)
        {
            var data = new FolderDataAccessLayer(folder).GetData("client", new SubsetPattern(), null, new List<string> { "id" });
            // DBNull becomes null so the expected dictionaries can hold null names. ToDictionary
            // throws on a repeated id, so a doubled row also fails the test.
            return data.Rows.Cast<DataRow>().ToDictionary(r => (int)r["id"], r => r.IsNull("name") ? null : (string)r["name"]);
        }

        private Table NewSync()
        {
            // The first layer is the source and the second the destination. With false the newer
            // row wins, whereas true lets the source win.
            return new Table("client", new IdentifierPatternInt("id"), new ComparisonPatternDate("modified", false),
                new PreservePatternNone(), new PreservePatternNone(), new SubsetPattern(), new SubsetPattern(),
                new FolderDataAccessLayer(_source), new FolderDataAccessLayer(_destination));
        }

        [Fact]
        public void TwoWaySyncAddsMissingRowsToEachSideAndTheNewerRowWins()
        {
            // Row 1 is source-only, row 2 is newer in the source, and row 3 is destination-only
            // with a null name. Both sides must end with all three.
            Write(_source, new object[] { 1, "only in source", Old }, new object[] { 2, "newer in source", New });
            Write(_destination, new object[] { 2, "older in destination", Old }, new object[] { 3, null, Old });

            NewSync().Sync(true, true, true, false);

            var expected = new Dictionary<int, string> { { 1, "only in source" }, { 2, "newer in source" }, { 3, null } };
            Assert.Equal(expected, Read(_destination));
            Assert.Equal(expected, Read(_source));
        }

        [Fact]
        public void OneWaySyncDeletesDestinationOnlyRowsAndNeverWritesTheSource()
        {
            Write(_source, new object[] { 1, "a", Old }, new object[] { 2, "older in source", Old });
            // Row 3 is destination-only and goes. Row 2, newer in the destination, keeps its value
            // there, while the source keeps its older row 2.
            Write(_destination, new object[] { 2, "newer in destination", New }, new object[] { 3, "c", Old });

            NewSync().Sync(true, true, true, true);

            Assert.Equal(new Dictionary<int, string> { { 1, "a" }, { 2, "newer in destination" } }, Read(_destination));
            Assert.Equal(new Dictionary<int, string> { { 1, "a" }, { 2, "older in source" } }, Read(_source));
        }

        [Fact]
        public void AnEmptyDestinationIsFilledByBulkCopy()
        {
            Write(_source, new object[] { 1, "a", Old }, new object[] { 2, "b", Old });

            NewSync().Sync(true, true, true, true);

            Assert.Equal(new Dictionary<int, string> { { 1, "a" }, { 2, "b" } }, Read(_destination));
        }

        [Fact]
        public void SubsetPatternLimitsTheRowsRead()
        {
            // The apostrophe checks that a value with a quote still matches its own row and no
            // other.
            Write(_source, new object[] { 1, "o'brien", Old }, new object[] { 2, "smith", Old });
            var subset = new SubsetPattern();
            subset.AddColumnValue("name", "o'brien");

            var data = new FolderDataAccessLayer(_source).GetData("client", subset, null, new List<string> { "id" });

            Assert.Equal(new[] { 1 }, data.Rows.Cast<DataRow>().Select(r => (int)r["id"]));
        }
    }

    public class AlgorithmTests
    {
        private static DataView View(params int[] ids)
        {
            var table = new DataTable();
            table.Columns.Add("id", typeof(int));
            table.Columns.Add("modified", typeof(DateTime));
            foreach (var id in ids)
                table.Rows.Add(id, new DateTime(2017, 1, id));
            return new DataView(table) { Sort = "id" };
        }

        private static List<string> Run(bool oneWay, DataView first, DataView second)
        {
            var events = new List<string>();
            var algorithm = new Algorithm(new IdentifierPatternInt("id"), new ComparisonPatternNone(), true, true, true, oneWay);
            algorithm.OnAddRow += (s, e) => events.Add("add " + e.RowView["id"] + (e.View == second ? " to second" : " to first"));
            algorithm.OnUpdateRow += (s, e) => events.Add("update " + e.OldRowView["id"]);
            algorithm.OnDeleteRow += (s, e) => events.Add("delete " + e.RowView["id"]);
            algorithm.Execute(first, second);
            return events;
        }

        [Theory]
        [InlineData(false, "add 1 to second|add 2 to first|add 4 to first")]
        [InlineData(true, "add 1 to second|delete 2|delete 4")]
        public void RowsOnOneSideOnlyAreAddedTwoWayOrDeletedOneWay(bool oneWay, string expected)
        {
            // Two-way, 1 goes to second and 2 and 4 go to first. One-way, 2 and 4 are deleted
            // instead. Row 3 is on both sides and raises no event.
            var first = View(1, 3);
            var second = View(2, 3, 4);

            Assert.Equal(expected.Split('|'), Run(oneWay, first, second));
        }
    }

    public class ComparisonPatternTests
    {
        private static DataRow Row(object value)
        {
            var table = new DataTable();
            table.Columns.Add("d", typeof(DateTime));
            return table.Rows.Add(value);
        }

        private static readonly DateTime Ten = new DateTime(2017, 3, 1, 10, 0, 0);

        [Fact]
        public void DatesThatDifferOnlyInMillisecondsTie()
        {
            // The first row stands for the source: positive means the source wins, negative the
            // destination, and zero a tie.
            var pattern = new ComparisonPatternDate("d", false);
            // Rounding would turn 10:00:00.250 and 10:00:00.900 into 10:00:00 and 10:00:01, so
            // this tie shows the milliseconds are dropped.
            Assert.Equal(0, pattern.DetermineWinner(Row(Ten.AddMilliseconds(250)), Row(Ten.AddMilliseconds(900))));
            Assert.True(pattern.DetermineWinner(Row(Ten.AddSeconds(1)), Row(Ten)) > 0);
            Assert.True(pattern.DetermineWinner(Row(Ten), Row(Ten.AddSeconds(1))) < 0);
        }

        [Fact]
        public void SourceWinsIfDifferentNeverLetsTheDestinationWin()
        {
            var pattern = new ComparisonPatternDate("d", true);
            // true makes the source win with exactly 1, even against a destination a day newer.
            Assert.Equal(1, pattern.DetermineWinner(Row(Ten), Row(Ten.AddDays(1))));
        }

        [Theory]
        [InlineData(true, false, 1)]
        [InlineData(false, true, -1)]
        [InlineData(false, false, 0)]
        public void ANullDateLosesToADate(bool sourceHasDate, bool destinationHasDate, int expected)
        {
            var pattern = new ComparisonPatternNullableDate("d", false);
            var winner = pattern.DetermineWinner(Row(sourceHasDate ? (object)Ten : DBNull.Value), Row(destinationHasDate ? (object)Ten : DBNull.Value));
            Assert.Equal(expected, winner);
        }
    }

    public class RecordsetXmlTests
    {
        [Fact]
        public void RecordsetXmlKeepsValuesTypesAndNulls()
        {
            var path = Path.GetTempFileName();
            try
            {
                var table = new DataTable("t");
                table.Columns.Add("guid", typeof(Guid)).AllowDBNull = false;
                table.Columns.Add("name", typeof(string));
                table.Columns.Add("amount", typeof(decimal));
                table.Columns.Add("flag", typeof(bool));
                table.Columns.Add("date", typeof(DateTime));
                var guid = Guid.NewGuid();
                table.Rows.Add(guid, "a & <b>", 12.5m, true, new DateTime(2017, 3, 27, 14, 48, 0));
                // Nulls must come back as DBNull rather than a type's default. Guid.Empty is a
                // value and stays one.
                table.Rows.Add(Guid.Empty, null, null, null, null);
                table.WriteRecordsetXml(path);

                var read = new DataTable("t");
                read.ReadRecordsetXml(path, false);

                Assert.False(read.Columns["guid"].AllowDBNull);
                Assert.True(read.Columns["name"].AllowDBNull);
                Assert.Equal(new object[] { guid, "a & <b>", 12.5m, true, new DateTime(2017, 3, 27, 14, 48, 0) }, read.Rows[0].ItemArray);
                Assert.Equal(new object[] { Guid.Empty, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value }, read.Rows[1].ItemArray);
                Assert.Equal(DataRowState.Unchanged, read.Rows[0].RowState);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CreateTableStatementNamesASessionTempTable()
        {
            var keys = new DataTable();
            keys.Columns.Add("lfrguid", typeof(Guid)).AllowDBNull = false;
            keys.Columns.Add("name", typeof(string)).MaxLength = 50;

            // The # prefix makes a SQL Server local temporary table, seen only by the session that
            // creates it.
            Assert.Equal("CREATE TABLE [#keys] ([lfrguid] uniqueidentifier NOT NULL, [name] nvarchar(50) NULL)",
                keys.BuildSqlCreateTableStatement("keys"));
        }
    }
}
