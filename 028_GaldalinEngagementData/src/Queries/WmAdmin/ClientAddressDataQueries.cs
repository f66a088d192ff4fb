/*
 * Reads client address rows from the admin database and turns each into a ClientAddressDataModel.
 * Every public method gets a fresh data context from the injected factory and runs its SQL on that
 * context's admin connection. Each reader row goes to ToClientAddressDataModel, so the
 * column-to-property mapping lives in one place. The keyed overload first bulk-loads the requested
 * key pairs into a temp table and joins against it. The single-client lookup uses the context's
 * loaded ClientAddress set and only falls back to a query when that set is not loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public class ClientAddressDataQueries : IClientAddressDataQueries, IDataQueries<(ClientGuid ClientGuid, Guid ClientAddressGuid), ClientAddressDataModel>
    {
        /// <summary>
        /// Invoked once per query; each call yields a context that the calling method disposes when
        /// it finishes.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;
        public ClientAddressDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }
        /// <summary>
        /// Returns every ClientAddress row read without locks, in whatever order the server
        /// produces; an empty table gives an empty list.
        /// </summary>
        public List<ClientAddressDataModel> GetAll()
        {
            var dataModels = new List<ClientAddressDataModel>();

            using (var context = _dataContextFactory.Invoke())
            {
                var connection = context.GetAdminConnection();
                const string sql = @"
select 
    * 
from 
    ClientAddress with (NOLOCK) 
";
                using var command = new SqlCommand(sql, connection);
                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    var dm = ToClientAddressDataModel(reader);
                    dataModels.Add(dm);
                }
            }

            return dataModels;
        }
        /// <summary>
        /// Looks up many (client, address) pairs in one round trip by loading them into #keys and
        /// inner-joining. Pairs with no matching row are absent from the result, and an empty key
        /// list yields an empty result. A pair passed twice becomes two #keys rows, so its address
        /// is returned twice.
        /// </summary>
        public List<ClientAddressDataModel> GetAll(List<(ClientGuid ClientGuid, Guid ClientAddressGuid)> keys)
        {
            var dataModels = new List<ClientAddressDataModel>();
            using (var context = _dataContextFactory.Invoke())
            {
                var connection = context.GetAdminConnection();

                {
                    using var bulkCopy = new SqlBulkCopy(connection);

                    var dt = new DataTable();
                    var clientguid = dt.Columns.Add("clientguid", typeof(Guid));
                    clientguid.AllowDBNull = false;
                    clientguid.Unique = false;
                    var clientaddressguid = dt.Columns.Add("clientaddressguid", typeof(System.Guid));
                    clientaddressguid.AllowDBNull = false;
                    clientaddressguid.Unique = false;

                    // The key table has to exist on this connection before WriteToServer targets
                    // "#keys".
                    using (var sqlCommand = new SqlCommand(dt.BuildSqlCreateTableStatement("keys"), connection))
                    {
                        sqlCommand.ExecuteNonQuery();
                    }

                    foreach (var key in keys)
                    {
                        var row = dt.NewRow();
                        row["clientguid"] = key.ClientGuid.ToString();
                        row["clientaddressguid"] = key.ClientAddressGuid.ToString();
                        dt.Rows.Add(row);
                    }

                    bulkCopy.DestinationTableName = "#keys";
                    bulkCopy.WriteToServer(dt);
                }

                // The join runs on the same connection as the bulk copy, because a SQL Server temp
                // table is only visible to the session that created it.
                const string sql = @"
SELECT 
    ClientAddress.* 
FROM 
    ClientAddress WITH (NOLOCK) 
INNER JOIN #keys ON
    ClientAddress.clientGuid = #keys.clientguid AND
    ClientAddress.clientaddressguid = #keys.clientaddressguid
";
                using var command = new SqlCommand(sql, connection);
                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    var dm = ToClientAddressDataModel(reader);
                    dataModels.Add(dm);
                }
            }
            return dataModels;
        }
        /// <summary>
        /// Reads only the two key columns. Ordinal 0 is clientguid and 1 is clientaddressguid,
        /// matching the SELECT column order, so reordering the SQL columns would swap them in the
        /// tuple.
        /// </summary>
        public List<(ClientGuid ClientGuid, Guid ClientAddressGuid)> GetAllKeys()
        {
            var keys = new List<(ClientGuid ClientGuid, Guid ClientAddressGuid)>();
            using (var context = _dataContextFactory.Invoke())
            {
                var connection = context.GetAdminConnection();
                const string sql = @"
SELECT 
    clientguid, clientaddressguid 
FROM 
    ClientAddress WITH (NOLOCK) 
";
                using var command = new SqlCommand(sql, connection);
                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    var key = ((ClientGuid)reader.GetGuid(0), reader.GetGuid(1));
                    keys.Add(key);
                }
            }
            return keys;
        }
        /// <summary>
        /// Uses the context's loaded ClientAddress set when it is available. Otherwise
        /// GetFromDatabase queries by client, and it gets a second context from the factory while
        /// this one is still open.
        /// </summary>
        public ClientAddressDataModel Get(ClientGuid clientGuid)
        {
            using (var context = _dataContextFactory.Invoke())
            {
                return context.ClientAddress.IsLoaded
                    ? context.ClientAddress.GetClientAddress(clientGuid)
                    : GetFromDatabase(clientGuid);
            }
        }
        /// <summary>
        /// Returns the first row of an unfiltered select, or null when the table is empty; with no
        /// ORDER BY, the server decides which row comes first.
        /// </summary>
        public ClientAddressDataModel Get()
        {
            using (var context = _dataContextFactory.Invoke())
            {
                var connection = context.GetAdminConnection();
                const string sql = @"
select 
    * 
from 
    ClientAddress with (NOLOCK) 
";
                using var command = new SqlCommand(sql, connection);
                using var reader = command.ExecuteReader();
                return reader.Read() ? ToClientAddressDataModel(reader) : null;
            }
        }
        /// <summary>
        /// Returns only the first row matching the client, or null when there is none; if a client
        /// has several addresses, the rest are not read.
        /// </summary>
        private ClientAddressDataModel GetFromDatabase(ClientGuid clientGuid)
        {
            using (var context = _dataContextFactory.Invoke())
            {
                var connection = context.GetAdminConnection();
                const string sql = @"
select 
    * 
from 
    ClientAddress with (NOLOCK) 
where 
    clientguid = @clientguid
";
                using var command = new SqlCommand(sql, connection);
                command.AddWithValue("@clientguid", clientGuid);
                using var reader = command.ExecuteReader();
                return reader.Read() ? ToClientAddressDataModel(reader) : null;
            }
        }
        /// <summary>
        /// Maps one reader row by column name; addresstypeid is read as a nullable short, while the
        /// other fields use the plain helpers for their types.
        /// </summary>
        private ClientAddressDataModel ToClientAddressDataModel(SqlDataReader reader)
            => new ClientAddressDataModel {
                addresstypeid = reader.GetNullableShort("addresstypeid"),
                aptnum = reader.GetString("aptnum"),
                city = reader.GetString("city"),
                clientaddressguid = reader.GetGuid("clientaddressguid"),
                clientguid = reader.GetGuid("clientguid"),
                country = reader.GetString("country"),
                dbflag = reader.GetShort("dbflag"),
                defaultflag = reader.GetBool("defaultflag"),
                lastchangeddate = reader.GetDateTime("lastchangeddate"),
                province = reader.GetString("province"),
                state = reader.GetString("state"),
                street1 = reader.GetString("street1"),
                street2 = reader.GetString("street2"),
                zip = reader.GetString("zip")
            };
    }
}
