/*
 * Reads rows of the Firm table through the admin connection of a data context and turns each row
 * into a FirmDataModel. Each public method creates its own context from the injected factory and
 * disposes it before returning, so calls share no connection or state. The full read, the key-list
 * read and the single read pass rows through ToFirmDataModel, while the two key reads take the
 * lfrguid column directly. The key-list read stages its keys in a temp table and joins against it,
 * which works only because the bulk copy and the select run on the same connection.
 */
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public class FirmDataQueries : IFirmDataQueries
    {
        /// <summary>
        /// Invoked once per query method; the context it returns is disposed when that method's
        /// using block ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public FirmDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            this._dataContextFactory = dataContextFactory;
        }

        public List<FirmDataModel> GetAll()
        {
            var result = new List<FirmDataModel>();

            using (var context = _dataContextFactory())
            {
                var connection = context.GetAdminConnection();

                // NOLOCK reads without taking shared locks, so rows from uncommitted transactions
                // can appear in the result.
                using (var command = new SqlCommand(@"
select 
    * 
from 
    Firm with (NOLOCK)
", connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dm = ToFirmDataModel(reader);
                        result.Add(dm);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Finds firms whose lfrguid is in keys by bulk copying the keys into the #keys temp table
        /// and joining Firm against it, rather than binding one parameter per key. An empty keys
        /// list gives an empty result. The column is not unique, so a key listed twice matches its
        /// firm twice and that firm appears twice in the result.
        /// </summary>
        public List<FirmDataModel> GetAll(List<FileRoomGuid> keys)
        {
            var result = new List<FirmDataModel>();

            using (var context = _dataContextFactory())
            {
                var connection = context.GetAdminConnection();

                // bulk copy keys into #keys

                using (var bulkCopy = new SqlBulkCopy(connection))
                {
                    var dataTable = new DataTable();
                    var column    = dataTable.Columns.Add("lfrguid", typeof(Guid));

                    column.AllowDBNull = false;
                    column.Unique = false;

                    // This using has no braces, so it scopes only the ExecuteNonQuery below; the
                    // table must exist before WriteToServer writes into #keys.
                    using (var command = new SqlCommand(dataTable.BuildSqlCreateTableStatement("keys"), connection))

                    command.ExecuteNonQuery();

                    foreach (var key in keys)
                    {
                        var dataRow = dataTable.NewRow();

                        // The FileRoomGuid is converted through EntityGuid to the plain Guid that
                        // the DataTable column is typed for.
                        dataRow["lfrguid"]   = (Guid)(EntityGuid)key;

                        dataTable.Rows.Add(dataRow);
                    }

                    bulkCopy.DestinationTableName = "#keys";
                    bulkCopy.WriteToServer(dataTable);
                }

                // Uses the same connection as the bulk copy, because a # temp table is visible
                // only to the session that created it.
                using (var command = new SqlCommand(@"
SELECT 
    Firm.* 
FROM 
    Firm WITH (NOLOCK)
INNER JOIN #keys ON
    Firm.lfrguid = #keys.lfrguid
", connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dm = ToFirmDataModel(reader);
                        result.Add(dm);
                    }
                }
            }

            return result;
        }

        public List<FileRoomGuid> GetAllKeys()
        {
            var result = new List<FileRoomGuid>();

            using (var context = _dataContextFactory())
            {
                var connection = context.GetAdminConnection();

                using (var command = new SqlCommand(@"
SELECT 
    lfrguid 
FROM 
    Firm WITH (NOLOCK)
", connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var key = (FileRoomGuid)reader.GetGuid(0);
                        result.Add(key);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gathers the matches into a list and returns the first one. A missing key gives null, and
        /// if several rows share the lfrguid, only the first row read is returned.
        /// </summary>
        public FirmDataModel Get(FileRoomGuid key)
        {
            var result = new List<FirmDataModel>();

            using (var context = _dataContextFactory())
            {
                var connection = context.GetAdminConnection();

                using (var command = new SqlCommand(@"
select 
    * 
from 
    Firm with (NOLOCK)
where
    lfrguid = @key
", connection))
                {
                    command.AddWithValue("@key", (Guid)(EntityGuid)key);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dm = ToFirmDataModel(reader);
                            result.Add(dm);
                        }
                    }
                }
            }

            return result.FirstOrDefault();
        }

        /// <summary>
        /// PagingHelper builds the SQL from the base select and the clause returned by OrderBy. The
        /// page number and size are bound as parameters after that.
        /// </summary>
        public List<FileRoomGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint)
        {
            var result = new List<FileRoomGuid>();

            using (var context = _dataContextFactory())
            {
                var connection = context.GetAdminConnection();

                using (var command = new SqlCommand(
                    PagingHelper.AddPagingClause(@"
SELECT 
    lfrguid 
FROM 
    Firm WITH (NOLOCK)
", sortHint, OrderBy), connection))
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

        /// <summary>
        /// The sort hint is not consulted, so every page request is ordered by lfrguid whatever
        /// hint is passed.
        /// </summary>
        string OrderBy(SortHint arg)
        {
            // specify a default sort order to be used for paging
            return " order by lfrguid ";
        }

        /// <summary>
        /// Columns are read by name, so the column order of select * has no effect. Only firmstatus
        /// and GroupCode are read as nullable.
        /// </summary>
        FirmDataModel ToFirmDataModel(SqlDataReader reader)
        {
            return new FirmDataModel
            {
                custid = reader.GetString("custid"),
                dtcreated = reader.GetDateTime("dtcreated"),
                firmguid = reader.GetGuid("firmguid"),
                firmstatus = reader.GetNullableShort("firmstatus"),
                GroupCode = reader.GetNullableInt("GroupCode"),
                lastchangeddate = reader.GetDateTime("lastchangeddate"),
                lfrguid = reader.GetGuid("lfrguid"),
                modifiedby = reader.GetGuid("modifiedby"),
                name = reader.GetString("name"),
                url = reader.GetString("url")            
            };
        }
    }
}
