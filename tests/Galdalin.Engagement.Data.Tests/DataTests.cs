using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Caches;
using Galdalin.Engagement.Data.Caches.WmBin;
using Galdalin.Engagement.Data.DataModels;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Data.Helpers;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using Xunit;

namespace Galdalin.Engagement.Data.Tests
{
    /// <summary>Answers the cache's queries from a list, and records the keys asked for.</summary>
    internal class ListQueries<TKey, TModel> : IDataQueries<TKey, TModel>
    {
        private readonly List<TModel> _rows;
        private readonly Func<TModel, TKey> _key;
        /// <summary>
        /// Keeps the key list of each keyed call, so a test can see exactly which keys the cache
        /// fetched.
        /// </summary>
        public readonly List<List<TKey>> AskedKeys = new List<List<TKey>>();
        /// <summary>
        /// Counts only the unkeyed full loads.
        /// </summary>
        public int GetAllCalls;

        public ListQueries(List<TModel> rows, Func<TModel, TKey> key) { _rows = rows; _key = key; }

        /// <summary>
        /// Returns a copy, so the cache cannot change the test's own list.
        /// </summary>
        public List<TModel> GetAll() { GetAllCalls++; return _rows.ToList(); }
        public List<TModel> GetAll(List<TKey> keys) { AskedKeys.Add(keys); return _rows.Where(r => keys.Contains(_key(r))).ToList(); }
        public List<TKey> GetAllKeys() { return _rows.Select(_key).ToList(); }
    }

    public class DataTests
    {
        /// <summary>
        /// Only Doc is filled in: the cache keys each workpaper by LfrGuid, ItemId and DocumentId.
        /// </summary>
        private static WorkpaperDataModels Workpaper(Guid lfr, Guid binder)
        {
            return new WorkpaperDataModels { Doc = new DocDataModel { LfrGuid = lfr, ItemId = binder, DocumentId = Guid.NewGuid() } };
        }

        [Fact]
        public void WorkpaperCache_loads_workpapers_and_lists_them_per_file_room_and_binder()
        {
            Guid lfr = Guid.NewGuid(), binderA = Guid.NewGuid(), binderB = Guid.NewGuid();
            var rows = new List<WorkpaperDataModels> { Workpaper(lfr, binderA), Workpaper(lfr, binderA), Workpaper(lfr, binderB) };
            var queries = new ListQueries<(FileRoomGuid FileRoomGuid, BinderGuid BinderGuid, WorkpaperGuid WorkpaperGuid), WorkpaperDataModels>(
                rows, w => (w.Doc.LfrGuid, w.Doc.ItemId, w.Doc.DocumentId));
            var cache = new WorkpapersDataCache(() => queries, eagerLoad: true);

            Assert.Equal(3, cache.GetAll().Count);
            Assert.Equal(2, cache.GetWorkpapers(lfr, binderA).Count);
            Assert.Single(cache.GetWorkpapers(lfr, binderB));
            Assert.Empty(cache.GetWorkpapers(lfr, Guid.NewGuid()));
            // Get returns the very row the query gave, not a copy.
            Assert.Same(rows[2], cache.Get((lfr, binderB, rows[2].Doc.DocumentId)));
        }

        [Fact]
        public void DataCache_without_eager_load_sees_only_cached_rows_and_later_fetches_only_missing_keys()
        {
            var rows = new List<string> { "a", "b", "c" };
            var queries = new ListQueries<string, string>(rows, s => s);
            var cache = new DataCache<string, string>(() => queries, s => s);

            // Without eager load, Get only looks in the cache: "a" is not fetched even though the
            // query has it.
            Assert.Null(cache.Get("a"));
            cache.Cache("b");
            Assert.Equal("b", cache.Get("b"));
            Assert.False(cache.IsLoaded);

            // On an unloaded cache, GetAll asks the keyed query only for the keys it lacks. "b"
            // was cached, so only "a" and "c" are asked for, and the full load is never used.
            Assert.Equal(new[] { "a", "b", "c" }, cache.GetAll().OrderBy(s => s));
            Assert.Equal(new[] { "a", "c" }, queries.AskedKeys.Single());
            Assert.Equal(0, queries.GetAllCalls);

            // Once loaded, GetAll makes no further query.
            cache.GetAll();
            Assert.Single(queries.AskedKeys);

            // Clear drops the loaded state, so the next GetAll does one full load.
            cache.Clear();
            Assert.False(cache.IsLoaded);
            Assert.Equal(3, cache.GetAll().Count);
            Assert.Equal(1, queries.GetAllCalls);
        }

        [Theory]
        [InlineData(true, " order by lastname, firstname ")]
        [InlineData(false, " order by staffguid ")]
        public void Staff_page_query_is_the_select_then_its_order_then_offset_fetch_on_parameters(bool byName, string order)
        {
            var staffQueries = new StaffDataQueries(null);
            // A null hint falls back to the default order by staffguid.
            SortHint hint = byName ? new StaffDataQueries.StaffNameSort() : null;

            string sql = "select staffguid from Staff".AddPagingClause(hint, staffQueries.OrderBy);

            int select = sql.IndexOf("select staffguid from Staff", StringComparison.Ordinal);
            int orderAt = sql.IndexOf(order, StringComparison.Ordinal);
            int offset = sql.IndexOf("offset", StringComparison.Ordinal);
            int fetch = sql.IndexOf("fetch", StringComparison.Ordinal);
            // The order must be select, then order by, then offset, then fetch: SQL Server accepts
            // OFFSET/FETCH only after an ORDER BY.
            Assert.True(select >= 0 && orderAt > select && offset > orderAt && fetch > offset, sql);
            // Example: page 3 with a page size of 25 skips 25 * (3 - 1) = 50 rows.
            Assert.Contains("@pageSize * (@pageNumber -1) row", sql);
            Assert.Contains("next @pageSize rows only", sql);
        }

        [Fact]
        public void Paging_rejects_blank_sql_or_order_and_pages_below_one()
        {
            // Blank SQL or a blank order clause is out of range, while null input throws
            // ArgumentNullException.
            Assert.Throws<ArgumentOutOfRangeException>(() => " ".AddPagingClause(" order by x "));
            Assert.Throws<ArgumentOutOfRangeException>(() => "select 1".AddPagingClause(""));
            Assert.Throws<ArgumentNullException>(() => PagingHelper.PagingClause(null, null));

            var command = new SqlCommand("select 1");
            // Page number and page size must both be at least 1.
            Assert.Throws<ArgumentOutOfRangeException>(() => command.AddPagingParameters(0, 10));
            Assert.Throws<ArgumentOutOfRangeException>(() => command.AddPagingParameters(1, 0));
            command.AddPagingParameters(3, 25);
            Assert.Equal(3, command.Parameters["@pageNumber"].Value);
            Assert.Equal(25, command.Parameters["@pageSize"].Value);
        }

        [Theory]
        [InlineData(0, null)]
        [InlineData(30, 30)]
        public void Trusted_connection_string_names_host_instance_and_database_and_timeout_only_when_set(int timeout, int? expectedTimeout)
        {
            // A timeout of 0 leaves the Connection Timeout key out, so the driver's default
            // applies.
            string text = ConnectionStringFactory.GetTrustedConnectionString("HOST1", "PROFXENGAGEMENT", "WMAdmin", timeout);
            var builder = new SqlConnectionStringBuilder(text);

            // Host and instance are joined with a backslash to form the data source.
            Assert.Equal(@"HOST1\PROFXENGAGEMENT", builder.DataSource);
            Assert.Equal("WMAdmin", builder.InitialCatalog);
            Assert.True(builder.IntegratedSecurity);
            Assert.Equal(32767, builder.PacketSize);
            Assert.Equal(expectedTimeout.HasValue, text.Contains("Connection Timeout="));
            if (expectedTimeout.HasValue) Assert.Equal(expectedTimeout.Value, builder.ConnectTimeout);
        }

        [Theory]
        [InlineData(null, "")]
        [InlineData("   ", "")]
        [InlineData("Tab 1", "Tab 1")]
        public void Not_null_string_parameter_sends_blank_values_as_empty_text(string value, string expected)
        {
            var command = new SqlCommand("update Doc set indx = @indx");
            // Null and whitespace-only values are sent as empty text, never as a database null.
            SqlParameter parameter = command.AddWithNotNullStringValue("@indx", value);

            // The method returns the parameter it added to the command.
            Assert.Same(parameter, command.Parameters["@indx"]);
            Assert.Equal(expected, parameter.SqlValue.ToString());
        }

        [Fact]
        public void Document_text_labels_its_keys_as_the_bin_columns()
        {
            var doc = new DocDataModel { ItemId = Guid.NewGuid(), DocumentId = Guid.NewGuid(), IndexKey = "A-1", name = "Cash" };

            // ToString labels the keys with the bin column names: ItemId as bid and DocumentId as
            // did.
            string text = doc.ToString();

            Assert.StartsWith("bid: " + doc.ItemId + ",", text);
            Assert.Contains("did: " + doc.DocumentId + ",", text);
            Assert.Contains("indx: A-1,", text);
            Assert.Contains("name: Cash,", text);
        }
    }
}
