/*
 * Reads the LU_CustomBinderStatus lookup table over the admin connection and maps its rows to
 * LU_CustomBinderStatusDataModel objects. Each public method makes a new data context from the
 * injected factory, runs one query, and disposes the context when done. Rows become models through
 * ToDataModel. GetAll(keys) first bulk-loads the requested keys into a #keys temporary table and
 * then joins against it. GetPageKeys passes OrderBy to PagingHelper so that paged queries have a
 * sort order.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public class CustomBinderStatusDataQueries : ICustomBinderStatusDataQueries, IDataQueries<short, LU_CustomBinderStatusDataModel>
    {
        /// <summary>
        /// Called once per query, so each method gets its own data context and disposes it when the
        /// query ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public CustomBinderStatusDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }
        public List<LU_CustomBinderStatusDataModel> GetAll()
        {
            // Stays empty when no row has a StatusID other than 0.
            var dms = new List<LU_CustomBinderStatusDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                // Rows with StatusID 0 are left out here and in the key queries, but GetAll(keys)
                // does not filter them.
                const string selectSql = @"
select 
    * 
from 
    LU_CustomBinderStatus with (NOLOCK)
where StatusID <> 0
";
                using (var command = new SqlCommand(selectSql, conn))
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        // ToDataModel reads columns by name, so the select * result must include
                        // every column it maps.
                        var dataModel = ToDataModel(reader);
                        dms.Add(dataModel);
                    }
            }
            return dms;
        }
        public List<LU_CustomBinderStatusDataModel> GetAll(List<short> keys)
        {
            var dms = new List<LU_CustomBinderStatusDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                // The same connection is used for creating the #keys table, the bulk copy and the
                // join, because a temporary table can only be seen by the session that created it.
                var conn = dataContext.GetAdminConnection();
                // Populate temporary keys table.
                using (var sqlBulkCopy = new SqlBulkCopy(conn))
                {
                    // An in-memory table with one short column named statusid, which is the source
                    // for the bulk copy.
                    var table = new System.Data.DataTable();
                    var nameCol = table.Columns.Add("statusid", typeof(short));
                    nameCol.AllowDBNull = false;
                    // Duplicate keys are accepted, and the join then returns one row for each
                    // copy, so keys 3 and 3 give two models for status 3.
                    nameCol.Unique = false;
                    // Run before WriteToServer so that the destination table exists when the rows
                    // are copied.
                    using (var createTableCommand = new SqlCommand(table.BuildSqlCreateTableStatement("keys"), conn))
                        createTableCommand.ExecuteNonQuery();
                    // With an empty key list no rows are copied, the join matches nothing, and an
                    // empty list is returned.
                    foreach (var key in keys)
                    {
                        var row = table.NewRow();
                        row["statusid"] = key;
                        table.Rows.Add(row);
                    }
                    sqlBulkCopy.DestinationTableName = "#keys";
                    sqlBulkCopy.WriteToServer(table);
                }
                // Perform query.
                const string selectSql = @"
SELECT 
    LU_CustomBinderStatus.* 
FROM 
    LU_CustomBinderStatus WITH (NOLOCK)
INNER JOIN #keys ON
    LU_CustomBinderStatus.statusid = #keys.statusid
";
                using (var command = new SqlCommand(selectSql, conn))
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        var dataModel = ToDataModel(reader);
                        dms.Add(dataModel);
                    }
            }
            return dms;
        }

        public List<short> GetAllKeys()
        {
            var keys = new List<short>();
            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                const string selectSql = @"
SELECT 
    StatusID 
FROM 
    LU_CustomBinderStatus WITH (NOLOCK)
WHERE StatusID <> 0
";
                using (var command = new SqlCommand(selectSql, conn))
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        // Column 0 is StatusID, the only selected column.
                        var key = reader.GetShort(0);
                        keys.Add(key);
                    }
            }
            return keys;
        }

        public List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint)
        {
            var keys = new List<short>();
            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                const string selectSql = @"
SELECT 
    StatusID 
FROM 
    LU_CustomBinderStatus WITH (NOLOCK)
WHERE StatusID <> 0
";
                // The base SELECT has no ORDER BY. AddPagingClause receives OrderBy as a delegate
                // to supply one, and AddPagingParameters adds the page number and size to the
                // command.
                using (var command = new SqlCommand(PagingHelper.AddPagingClause(selectSql, sortHint, OrderBy), conn))
                {
                    PagingHelper.AddPagingParameters(command, pageNumber, pageSize);
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                        {
                            var key = reader.GetShort(0);
                            keys.Add(key);
                        }
                }
            }
            return keys;
        }
        private string OrderBy(SortHint hint)
        {
            // Ignores the hint, so every page is sorted by StatusID.
            return " order by StatusID ";
        }
        /// <summary>
        /// Maps the reader's current row. Call it only after Read has returned true.
        /// </summary>
        private LU_CustomBinderStatusDataModel ToDataModel(SqlDataReader reader)
        {
            return new LU_CustomBinderStatusDataModel
            {
                dbflag = reader.GetInt("dbflag"),
                hidden = reader.GetBool("hidden"),
                lastchangeddate = reader.GetDateTime("lastchangeddate"),
                Name = reader.GetString("Name"),
                StatusID = reader.GetShort("StatusID"),
            };
        }
    }
}
