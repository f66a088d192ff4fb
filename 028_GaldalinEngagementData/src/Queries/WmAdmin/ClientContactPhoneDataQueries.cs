/*
 * Reads rows of the ClientContactPhone table on the admin connection and maps each row to a
 * ClientContactPhoneDataModel, keyed by the pair of client contact guid and phone guid. Each
 * public method opens its own data context from the injected factory and disposes it before
 * returning, so no connection or reader is shared between calls. Full-table, key-list and
 * single-contact reads all pass each row through ToDataModel, while GetAllKeys reads only the two
 * key columns. The per-contact read first checks whether the context already holds the table in
 * memory and falls back to a filtered query otherwise.
 */
using Galdalin.CommonLibrary.Data;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Logging;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public partial interface IClientContactPhoneDataQueries :
        IDataQueries<(ClientContactGuid clientContactGuid, Guid phoneGuid), ClientContactPhoneDataModel>
    {
        /// <summary>
        /// Returns every phone row for one client contact, on top of the reads by composite key
        /// inherited from IDataQueries.
        /// </summary>
        List<ClientContactPhoneDataModel> GetAll(ClientContactGuid clientContactGuid);
    }

    public class ClientContactPhoneDataQueries : IClientContactPhoneDataQueries
    {
        /// <summary>
        /// Called once per query method, so each call works against a fresh context that its using
        /// block disposes.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public ClientContactPhoneDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        #region GetAll()

        public List<ClientContactPhoneDataModel> GetAll()
        {
            var result = new List<ClientContactPhoneDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();

                // NOLOCK reads without taking shared locks, so rows from uncommitted transactions
                // may appear in the result.
                const string sql =
@"
select 
    * 
from 
    ClientContactPhone with (NOLOCK) 
";

                using (var command = new SqlCommand(sql, connection))
                {
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Mapping is by column name, so the column order returned by select *
                            // does not matter.
                            var dm = ToDataModel(reader);
                            result.Add(dm);
                        }
                    }
                }
            }

            return result;
        }

        #endregion GetAll()

        #region GetAll(keys)

        /// <summary>
        /// Sends the keys to the server as a temp table and joins against it, so the query needs no
        /// parameter per key and no in-clause built from strings.
        /// </summary>
        public List<ClientContactPhoneDataModel> GetAll(List<(ClientContactGuid clientContactGuid, Guid phoneGuid)> keys)
        {
            var result = new List<ClientContactPhoneDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();

                // bulk insert the keys
                using (var bulkCopy = new SqlBulkCopy(connection))
                {
                    var keysDataTable = new DataTable();

                    var clientcontactguidColumn = keysDataTable.Columns.Add("clientcontactguid", typeof(Guid));
                    clientcontactguidColumn.AllowDBNull = false;
                    // Unique is false, so a key passed twice stays twice in the table; the inner
                    // join then returns that phone row twice, once for each copy.
                    clientcontactguidColumn.Unique = false;

                    var PhoneGuidColumn = keysDataTable.Columns.Add("PhoneGuid", typeof(Guid));
                    PhoneGuidColumn.AllowDBNull = false;
                    PhoneGuidColumn.Unique = false;

                    // create the temp table server
                    using (var createTableCommand = new SqlCommand(keysDataTable.BuildSqlCreateTableStatement("keys"),
                        connection))
                    {
                        // The create, the bulk copy and the join all run on this one connection,
                        // because a session temp table is only visible to the session that made
                        // it.
                        createTableCommand.ExecuteNonQuery();
                    }

                    // load the key data into the keys table
                    foreach (var key in keys)
                    {
                        var row = keysDataTable.NewRow();
                        // The guids are stored as strings; the DataTable converts them back to
                        // Guid because the column was declared with that type.
                        row["clientcontactguid"] = key.clientContactGuid.ToString();
                        row["PhoneGuid"] = key.phoneGuid.ToString();
                        keysDataTable.Rows.Add(row);
                    }

                    bulkCopy.DestinationTableName = "#keys";
                    // With an empty key list an empty table is written and the join below returns
                    // no rows, giving an empty list.
                    bulkCopy.WriteToServer(keysDataTable);
                }

                // join the keys table to the data
                const string sql =
@"
SELECT 
    ClientContactPhone.* 
FROM 
    ClientContactPhone WITH (NOLOCK) 
INNER JOIN #keys ON
    ClientContactPhone.ClientContactGuid = #keys.ClientContactGuid AND
    ClientContactPhone.PhoneGuid = #keys.PhoneGuid
";

                using (var command = new SqlCommand(sql, connection))
                {
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dm = ToDataModel(reader);
                            result.Add(dm);
                        }
                    }
                }
            }

            return result;
        }

        #endregion GetAll(keys)

        #region GetAllKeys()

        public List<(ClientContactGuid clientContactGuid, Guid phoneGuid)> GetAllKeys()
        {
            var result = new List<(ClientContactGuid clientContactGuid, Guid phoneGuid)>();

            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();

                const string sql =
@"
SELECT 
    ClientContactGuid, PhoneGuid 
FROM 
    ClientContactPhone WITH (NOLOCK) 
";
                using (var command = new SqlCommand(sql, connection))
                {
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Ordinals 0 and 1 follow the column order of the select above; the
                            // first guid is cast explicitly to ClientContactGuid.
                            var key = ((ClientContactGuid)reader.GetGuid(0), reader.GetGuid(1));
                            result.Add(key);
                        }
                    }
                }
            }

            return result;
        }

        #endregion GetAllKeys()
        
        #region GetClientContactPhone()

        public List<ClientContactPhoneDataModel> GetAll(ClientContactGuid clientContactGuid)
        {
            // This context is only used to check the in-memory table; it stays open while
            // GetAllFromDatabase opens its own second context.
            using (var dataContext = _dataContextFactory())
            {
                // IsLoaded picks the source: rows already cached in the context are filtered in
                // memory, otherwise only this contact's rows are queried from the database.
                if (dataContext.ClientContactPhone.IsLoaded)
                {
                    // This is much faster if the data is already loaded into memory
                    return dataContext.ClientContactPhone.GetClientContactPhone(clientContactGuid);
                }
                else
                {
                    // This version scales better when the data is large
                    return GetAllFromDatabase(clientContactGuid);
                }
            }
        }

        private List<ClientContactPhoneDataModel> GetAllFromDatabase(ClientContactGuid clientContactGuid)
        {
            var result = new List<ClientContactPhoneDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();

                const string sql =
@"
select 
    * 
from 
    ClientContactPhone with (NOLOCK) 
where 
    clientcontactguid = @clientContactGuid
";
                using (var command = new SqlCommand(sql, connection))
                {
                    // The guid is bound as a parameter rather than formatted into the SQL text.
                    command.AddWithValue("@clientContactGuid", clientContactGuid);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dm = ToDataModel(reader);
                            result.Add(dm);
                        }
                    }
                }
            }

            return result;
        }

        #endregion GetClientContactPhone()

        /// <summary>
        /// Reads the eight columns by name through reader helper methods; the reader must be
        /// positioned on a row, which each caller ensures by calling it only after Read returns
        /// true.
        /// </summary>
        private ClientContactPhoneDataModel ToDataModel(SqlDataReader reader)
        {
            var dm = new ClientContactPhoneDataModel
            {
                bdefault = reader.GetBool("bdefault"),
                clientcontactguid = reader.GetGuid("clientcontactguid"),
                dbflag = reader.GetShort("dbflag"),
                extension = reader.GetString("extension"),
                lastchangeddate = reader.GetDateTime("lastchangeddate"),
                phoneguid = reader.GetGuid("phoneguid"),
                phonenumber = reader.GetString("phonenumber"),
                phonetypeid = reader.GetShort("phonetypeid")
            };

            return dm;
        }
    }
}
