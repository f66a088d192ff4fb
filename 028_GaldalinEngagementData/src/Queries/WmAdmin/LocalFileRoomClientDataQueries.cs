/*
 * Reads rows of the LFR_Client table, each pairing a file room GUID with a client GUID, into
 * LFR_ClientDataModel objects. Each public read creates its own data context from the injected
 * factory, runs a NOLOCK query on the admin connection and maps every row through
 * ToLFR_ClientDataModel. The keyed read first bulk-copies the requested key pairs into a #keys
 * temporary table and then joins against it, so the create, the copy and the select must run in
 * that order on one connection. The per-file-room read returns the context's already loaded
 * LocalFileRoomClient data when present and otherwise queries the database.
 */
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Logging;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    /// <summary>
    /// Serves both the specific interface and the generic keyed query interface, whose key is the
    /// (file room, client) GUID pair.
    /// </summary>
    public class LocalFileRoomClientDataQueries : ILocalFileRoomClientDataQueries, IDataQueries<(FileRoomGuid lfrGuid, ClientGuid clientGuid), LFR_ClientDataModel>
    {
        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataContextFactory"></param>
        [ErrorLogging]
        public LocalFileRoomClientDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            // The factory is invoked once per query, so each method works on a fresh context that
            // it disposes before returning.
            _dataContextFactory = dataContextFactory;
        }

        #endregion // Construction

        #region IDataQueries

        /// <summary>
        /// Gets the data model from storage.
        /// </summary>
        /// <returns></returns>
        [ErrorLogging]
        public List<LFR_ClientDataModel> GetAll()
        {
            List<LFR_ClientDataModel> dm = new List<LFR_ClientDataModel>();
            // The reader and command are disposed before the context, because the using blocks
            // nest inside it.
            using (ISqlDataContext dc = _dataContextFactory())
            {
                const string SQL = @"
select 
    * 
from 
    LFR_Client with (NOLOCK) 
";

                using (SqlCommand cmd = new SqlCommand(SQL, dc.GetAdminConnection()))
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // An empty table yields an empty list, never null.
                        while (reader.Read())
                        {
                            LFR_ClientDataModel dmInstance = ToLFR_ClientDataModel(reader);
                            dm.Add(dmInstance);
                        }
                    }
                }
            }
            return dm;
        }

        /// <summary>
        /// Gets the data model from storage.
        /// </summary>
        /// <returns></returns>
        /// <param name="keys">The keys for the items to return.</param>
        [ErrorLogging]
        public List<LFR_ClientDataModel> GetAll(List<(FileRoomGuid lfrGuid, ClientGuid clientGuid)> keys)
        {
            List<LFR_ClientDataModel> dm = new List<LFR_ClientDataModel>();
            using (ISqlDataContext dc = _dataContextFactory())
            {
                // The connection is fetched once and reused for every step, since a # temporary
                // table is visible only to the session that created it.
                SqlConnection connection = dc.GetAdminConnection();
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connection))
                {
                    System.Data.DataTable tempTable = new System.Data.DataTable();
                    // Both columns reject nulls but allow repeats, so a duplicated key pair in the
                    // input is accepted and makes the join return that row once per copy.
                    System.Data.DataColumn colKey = tempTable.Columns.Add("lfrguid", typeof(Guid));
                    colKey.AllowDBNull = false;
                    colKey.Unique = false;
                    System.Data.DataColumn colKey2 = tempTable.Columns.Add("clientguid", typeof(Guid));
                    colKey2.AllowDBNull = false;
                    colKey2.Unique = false;

                    // Create the temp table by creating a temporary table by using sql and the data table 
                    string tempTableCreateSQL = tempTable.BuildSqlCreateTableStatement("keys");
                    // The create statement is built from the DataTable schema and must run before
                    // WriteToServer, which needs the destination table to exist.
                    using (SqlCommand cmd = new SqlCommand(tempTableCreateSQL, connection))
                    {
                        cmd.ExecuteNonQuery();
                    }

                    // Then populate the table and write it to the temp table
                    foreach ((FileRoomGuid lfrGuid, ClientGuid clientGuid) key in keys)
                    {
                        // Each input tuple becomes one row; an empty key list leaves the table
                        // empty, and the join then returns an empty list.
                        var dtRow = tempTable.NewRow();
                        dtRow["lfrguid"] = key.lfrGuid.ToString();
                        dtRow["clientguid"] = key.clientGuid.ToString();
                        tempTable.Rows.Add(dtRow);
                    }
                    // This name must match the table used in the join query below.
                    bulkCopy.DestinationTableName = "#keys";
                    bulkCopy.WriteToServer(tempTable);
                }

                // The inner join on both columns returns only stored rows whose exact pair was
                // requested; requested pairs with no stored row are simply left out of the result.
                const string SQL = @"
SELECT 
    LFR_Client.* 
FROM 
    LFR_Client WITH (NOLOCK) 
INNER JOIN #keys ON
    LFR_Client.lfrguid = #keys.lfrguid AND
    LFR_Client.clientguid = #keys.clientguid
";
                using (SqlCommand cmd = new SqlCommand(SQL, connection))
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            LFR_ClientDataModel localFileRoomClientDataModel = ToLFR_ClientDataModel(reader);
                            dm.Add(localFileRoomClientDataModel);
                        }
                    }
                }
            }
            return dm;
        }

        /// <summary>
        /// Gets all keys of items currently in data storage.
        /// </summary>
        /// <returns></returns>
        [ErrorLogging]
        public List<(FileRoomGuid lfrGuid, ClientGuid clientGuid)> GetAllKeys()
        {
            // Returns only the two key columns, so no model objects are built.
            List<(FileRoomGuid, ClientGuid)> keys = new List<(FileRoomGuid, ClientGuid)>();
            using (ISqlDataContext dc = _dataContextFactory())
            {
                const string SQL = @"
SELECT 
    lfrguid, clientguid 
FROM 
    LFR_Client WITH (NOLOCK) 
";
                using (SqlCommand cmd = new SqlCommand(SQL, dc.GetAdminConnection()))
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Ordinals 0 and 1 follow the column order in the select list; each
                            // Guid is cast to its typed wrapper.
                            var key = ((FileRoomGuid)reader.GetGuid(0), (ClientGuid)reader.GetGuid(1));
                            keys.Add(key);
                        }
                    }
                }
            }
            return keys;
        }

        #endregion // IDataQueries

        /// <summary>
        /// Gets the data model from storage.
        /// </summary>
        /// <param name="fileRoomGuid"></param>
        /// <returns></returns>
        [ErrorLogging]
        public List<LFR_ClientDataModel> GetAll(FileRoomGuid fileRoomGuid)
        {
            List<LFR_ClientDataModel> dm;
            using (ISqlDataContext dc = _dataContextFactory())
            {
                // When the context already holds the LocalFileRoomClient data, the filter runs
                // against that instead of issuing a query.
                if (dc.LocalFileRoomClient.IsLoaded)
                {
                    dm = dc.LocalFileRoomClient.GetLocalFileRoomClient(fileRoomGuid);
                }
                else
                {
                    // GetAllFromDatabase creates its own context from the factory, so this runs
                    // while the outer context is still open.
                    dm = GetAllFromDatabase(fileRoomGuid);
                }
            }
            return dm;
        }

        /// <summary>
        /// Gets a list of data models for a given lfrGuid
        /// </summary>
        /// <param name="fileRoomGuid"></param>
        /// <returns></returns>
        [ErrorLogging]
        private List<LFR_ClientDataModel> GetAllFromDatabase(FileRoomGuid fileRoomGuid)
        {
            List<LFR_ClientDataModel> dm = new List<LFR_ClientDataModel>();
            using (ISqlDataContext dc = _dataContextFactory())
            {
                const string SQL = @"
select 
    * 
from 
    LFR_Client with (NOLOCK) 
where 
    lfrguid = @fileRoomGuid;
";

                using (SqlCommand cmd = new SqlCommand(SQL, dc.GetAdminConnection()))
                {
                    // The file room GUID is passed as a parameter rather than placed into the SQL
                    // text.
                    cmd.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            LFR_ClientDataModel dmInstance = ToLFR_ClientDataModel(reader);
                            dm.Add(dmInstance);
                        }
                    }
                }
            }
            return dm;
        }

        /// <summary>
        /// Converts SqlDataReader to LFR_ClientDataModel
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        [ErrorLogging]
        private LFR_ClientDataModel ToLFR_ClientDataModel(SqlDataReader reader)
        {
            // Only the clientguid and lfrguid columns are read by name; any other columns returned
            // by select * are ignored.
            return new LFR_ClientDataModel()
            {
                clientguid = reader.GetGuid("clientguid"),
                lfrguid = reader.GetGuid("lfrguid")
            };
        }

        #region fields

        /// <summary>
        /// Set once in the constructor and called at the start of every query method.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        #endregion // fields
    }
}
