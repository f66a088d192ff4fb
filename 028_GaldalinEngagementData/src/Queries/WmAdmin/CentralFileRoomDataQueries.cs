/*
 * Reads central file room rows over the admin connection of a data context that the injected
 * factory creates fresh for each call, and turns each row into a CFRDataModel through one shared
 * mapping helper. Callers can fetch every row, one row by key, all keys, one page of keys, or the
 * rows for a given set of keys. For a set of keys, the keys are bulk-copied into a #keys temporary
 * table and joined against the CFR table. Every query reads WITH (NOLOCK), and the factory is the
 * only state kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using PostSharp;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    /// <summary>
    /// Performs queries on the central file room (CFR).
    /// </summary>
    public class CentralFileRoomDataQueries : ICentralFileRoomDataQueries, IDataQueries<FileRoomGuid, CFRDataModel>
    {
        /// <summary>
        /// Invoked once per public method, and each context it returns is disposed when that method
        /// ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;
        public CentralFileRoomDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        #region --- ICentralFileRoomDataQueries Members ---
        public List<CFRDataModel> GetAll()
        {
            var result = new List<CFRDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                using (var command = new SqlCommand(@"
select 
    * 
from 
    CFR with (NOLOCK)
", conn))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // ToDataModel reads columns by name, so the select * must return every
                        // column it maps.
                        CFRDataModel dm = ToDataModel(reader);
                        result.Add(dm);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gets all the CFR records associated with the specified keys.
        /// </summary>
        /// <param name="keys">A list of CFR keys.</param>
        /// <returns>A list of CFR data models.</returns>
        public List<CFRDataModel> GetAll(List<FileRoomGuid> keys)
        {
            var result = new List<CFRDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                using (var bulkCopy = new SqlBulkCopy(conn))
                {
                    // The DataTable has two jobs: its schema produces the CREATE TABLE text, and
                    // its rows are what the bulk copy sends.
                    var keyTable = new DataTable();
                    var cfrGuidColumn = keyTable.Columns.Add("cfrguid", typeof(Guid));
                    cfrGuidColumn.AllowDBNull = false;
                    // Duplicate keys are allowed. A key listed twice gives two rows in #keys, and
                    // the inner join then returns that CFR record twice.
                    cfrGuidColumn.Unique = false;

                    // Create the temp key table in the database we're connected to.
                    using (var createTableCommand = new SqlCommand(keyTable.BuildSqlCreateTableStatement("keys"), conn))
                    {
                        // The later bulk copy and join reach #keys through this same conn, so the
                        // create, the copy and the select must all share one connection.
                        createTableCommand.ExecuteNonQuery();
                    }

                    // Populate the temp key table with the specified keys.
                    foreach (var key in keys)
                    {
                        var row = keyTable.NewRow();
                        // The cast unwraps the typed key, because the column is declared as a
                        // plain Guid.
                        row["cfrguid"] = (Guid)key;
                        keyTable.Rows.Add(row);
                    }

                    // Send the specified keys to the database.
                    bulkCopy.DestinationTableName = "#keys";
                    // If keys is empty, the table is still created and an empty table is sent. The
                    // join then matches nothing and an empty list is returned.
                    bulkCopy.WriteToServer(keyTable);
                }

                // Get all the results for the specified keys.
                using (var command2 = new SqlCommand(@"
SELECT 
    Cfr.* 
FROM 
    Cfr WITH (NOLOCK)
INNER JOIN #keys ON
    Cfr.cfrguid = #keys.cfrguid
", conn))
                using (var reader = command2.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The query has no ORDER BY, so the order of the results is whatever the
                        // server's join produces.
                        CFRDataModel dm = ToDataModel(reader);
                        result.Add(dm);
                    }
                }
            }
            return result;
        }

        public List<FileRoomGuid> GetAllKeys()
        {
            var result = new List<FileRoomGuid>();
            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                using (var command = new SqlCommand(@"
SELECT 
    cfrguid 
FROM 
    Cfr WITH (NOLOCK)
", conn))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Ordinal 0 is cfrguid, the only selected column. The cast wraps it back
                        // into the typed key.
                        var key = (FileRoomGuid)reader.GetGuid(0);
                        result.Add(key);
                    }
                }
            }
            return result;
        }

        public CFRDataModel Get(FileRoomGuid fileRoomGuid)
        {
            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                using (var command = new SqlCommand(@"
select 
    * 
from 
    CFR with (NOLOCK) 
where 
    cfrguid = @fileRoomGuid
", conn))
                {
                    // The key is sent as a parameter, so the query text stays the same for every
                    // lookup.
                    command.AddWithValue("@fileRoomGuid", (Guid)fileRoomGuid);

                    using (var reader = command.ExecuteReader())
                    {
                        // Only the first matching row is read. When nothing matches, control falls
                        // through and null is returned.
                        if (reader.Read())
                        {
                            return ToDataModel(reader);
                        }
                    }
                }
            }
            return null;
        }
        #endregion

        #region --- IDataQueries<FileRoomGuid,CFRDataModel> ---
        public List<FileRoomGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint)
        {
            var result = new List<FileRoomGuid>();
            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                // PagingHelper builds the final text from the base select, the sort hint and the
                // OrderBy callback. AddPagingParameters then adds the page values to the command
                // before it runs.
                using (var command = new SqlCommand(PagingHelper.AddPagingClause(@"
SELECT 
    cfrguid 
FROM 
    Cfr WITH (NOLOCK)
", sortHint, OrderBy), conn))
                {
                    PagingHelper.AddPagingParameters(command, pageNumber, pageSize);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var key = (FileRoomGuid)reader.GetGuid(0);
                            result.Add(key);
                        }
                    }
                }
            }
            return result;
        }

        private string OrderBy(SortHint sortHint)
        {
            // sortHint is ignored, so every page follows the same cfrguid order whatever hint the
            // caller passes.
            return " order by cfrguid ";
        }
        #endregion

        #region --- Helpers ---
        private CFRDataModel ToDataModel(SqlDataReader reader)
        {
            // dbflag, both dates, ServerGuid and offline use the nullable readers. cfrguid,
            // firmguid and the three string columns use the plain getters.
            var dm = new CFRDataModel
                {
                    cfrguid = reader.GetGuid("cfrguid"),
                    cfrname = reader.GetString("cfrname"),
                    dbflag = reader.GetNullableShort("dbflag"),
                    lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
                    MajorInfoLastchangeddate = reader.GetNullableDateTime("MajorInfoLastchangeddate"),
                    ServerGuid = reader.GetNullableGuid("ServerGuid"),
                    cfrsharepath = reader.GetString("cfrsharepath"),
                    description = reader.GetString("description"),
                    firmguid = reader.GetGuid("firmguid"),
                    offline = reader.GetNullableBool("offline"),
                };
            return dm;
        }
        #endregion
    }
}
