/*
 * Reads rows of the LU_BinderType lookup table from the admin database and maps them to
 * LU_BinderTypeDataModel objects. Each public method builds its own data context from the injected
 * factory, opens the admin connection and runs its query. Both the context and the connection are
 * disposed when the method returns, so calls share no connection state. GetAll and Get read full
 * rows and map each one through ToLU_BinderTypeDataModel, while GetAllKeys and GetPageKeys read
 * only the short bindertypeid column. The keyed GetAll loads the requested ids into a session temp
 * table and joins against it, and GetPageKeys hands paging to PagingHelper with a fixed ordering.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    [Log]
    public class BinderTypeDataQueries : IBinderTypeDataQueries
    {
        /// <summary>
        /// The factory is invoked once per method call, and each method disposes the context it
        /// gets; the class keeps no other state.
        /// </summary>
        private readonly System.Func<ISqlDataContext> _dataContextFactory;

        public BinderTypeDataQueries(System.Func<ISqlDataContext> dataContextFactory)
        {
            this._dataContextFactory = dataContextFactory;
        }

        public List<LU_BinderTypeDataModel> GetAll()
        {
            var bindertypes = new List<LU_BinderTypeDataModel>();

            using var ctx = _dataContextFactory();
            using var conn = ctx.GetAdminConnection();
            // NOLOCK reads without taking shared locks; the SELECT * result must include every
            // column the mapper reads by name.
            using var command = new SqlCommand(@"
select 
    * 
from 
    LU_BinderType with (NOLOCK)
", conn);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var bindertype = ToLU_BinderTypeDataModel(reader);
                bindertypes.Add(bindertype);
            }

            return bindertypes;
        }

        public List<LU_BinderTypeDataModel> GetAll(List<short> keys)
        {
            var bindertypes = new List<LU_BinderTypeDataModel>();

            using var ctx = _dataContextFactory();
            using var conn = ctx.GetAdminConnection();
            // The temp table is created, filled and joined on this one connection, because a
            // #table exists only for that connection's session.
            using (var bulk = new SqlBulkCopy(conn))
            {
                var table = new System.Data.DataTable();
                var c = table.Columns.Add("bindertypeid", typeof(short));
                c.AllowDBNull = false;
                // Duplicates are allowed, so a key passed twice matches its row twice and the
                // result holds that row twice. Keys with no matching row drop out of the inner
                // join, and an empty list yields an empty result.
                c.Unique = false;

                using (var cmd = new SqlCommand(table.BuildSqlCreateTableStatement("keys"), conn))
                {
                    cmd.ExecuteNonQuery();
                }

                foreach (var key in keys)
                {
                    var row = table.NewRow();
                    row["bindertypeid"] = key;
                    table.Rows.Add(row);
                }

                // WriteToServer sends every row of the local table to #keys in one bulk operation
                // before the join query runs.
                bulk.DestinationTableName = "#keys";
                bulk.WriteToServer(table);
            }

            using (var command = new SqlCommand(@"
SELECT 
    LU_BinderType.* 
FROM 
    LU_BinderType WITH (NOLOCK)
INNER JOIN #keys ON
    LU_BinderType.bindertypeid = #keys.bindertypeid
", conn))
            {
                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    var bindertype = ToLU_BinderTypeDataModel(reader);
                    bindertypes.Add(bindertype);
                }
            }

            return bindertypes;
        }

        public List<short> GetAllKeys()
        {
            var keys = new List<short>();

            using var ctx = _dataContextFactory();
            using var conn = ctx.GetAdminConnection();
            using var command = new SqlCommand(@"
SELECT 
    bindertypeid
FROM 
    LU_BinderType WITH (NOLOCK)
", conn);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var key = reader.GetShort(0);
                keys.Add(key);
            }

            return keys;
        }

        public LU_BinderTypeDataModel Get(short key)
        {
            var bindertypes = new List<LU_BinderTypeDataModel>();

            using var ctx = _dataContextFactory();
            using var conn = ctx.GetAdminConnection();

            using var command = new SqlCommand(@"
select 
    * 
from 
    LU_BinderType with (NOLOCK)
where
    bindertypeid = @key
", conn);
            // The id is passed as a parameter rather than spliced into the SQL text.
            command.AddWithValue("@key", key);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var bindertype = this.ToLU_BinderTypeDataModel(reader);
                bindertypes.Add(bindertype);
            }

            // If no row has this id, FirstOrDefault returns null; if several rows matched, only
            // the first one read is returned.
            return bindertypes.FirstOrDefault();
        }

        public List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint)
        {
            var keys = new List<short>();

            using var ctx = _dataContextFactory();
            using var conn = ctx.GetAdminConnection();
            // AddPagingClause receives OrderBy as a callback that supplies the ORDER BY text, and
            // AddPagingParameters then attaches the page values to the same command.
            using var command = new SqlCommand(PagingHelper.AddPagingClause(@"
SELECT 
    bindertypeid
FROM 
    LU_BinderType WITH (NOLOCK)
", sortHint, OrderBy), conn);
            PagingHelper.AddPagingParameters(command, pageNumber, pageSize);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var key = reader.GetShort(0);
                keys.Add(key);
            }

            return keys;
        }

        /// <summary>
        /// Ignores sortHint and always sorts by bindertypeid, so every page uses the same order and
        /// consecutive pages neither repeat nor skip ids.
        /// </summary>
        private string OrderBy(SortHint sortHint)
        {
            return " order by bindertypeid ";
        }

        /// <summary>
        /// Columns are read by name, so their order in the query does not matter. Only dbflag,
        /// lastchangeddate and version use nullable getters.
        /// </summary>
        private LU_BinderTypeDataModel ToLU_BinderTypeDataModel(SqlDataReader reader)
        {
            return new LU_BinderTypeDataModel
            {
                bindertypeid= reader.GetShort("bindertypeid"),
                dbflag= reader.GetNullableShort("dbflag"),
                DCDPeriodDays= reader.GetShort("DCDPeriodDays"),
				DCDPeriodStartDateTypeID= reader.GetShort("DCDPeriodStartDateTypeID"),
				description= reader.GetString("description"),
                Hidden= reader.GetBool("Hidden"),
                lastchangeddate= reader.GetNullableDateTime("lastchangeddate"),
                ProductID= reader.GetShort("ProductID"),
				RetentionPeriodStartDateTypeID= reader.GetShort("RetentionPeriodStartDateTypeID"),
				RetentionPeriodYears= reader.GetShort("RetentionPeriodYears"),
				Sequence= reader.GetShort("Sequence"),
				version= reader.GetNullableDouble("version"),
            };
        }
    }
}
