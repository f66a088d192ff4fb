/*
 * Reads ClientPhone rows from the admin database into ClientPhoneDataModel objects: every row, the
 * rows matching a list of client and phone key pairs, just the key pairs, or the rows for one
 * client. Each public method builds its own data context from the injected factory and runs a
 * NOLOCK query on the admin connection. Full rows pass through ToClientPhoneDataModel. The
 * key-list overload stages its pairs in the #keys temporary table with SqlBulkCopy and joins
 * against it. The per-client overload answers from the context's loaded ClientPhone set when there
 * is one.
 */
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    [Log]
    public class ClientPhoneDataQueries : IClientPhoneDataQueries
    {
        /// <summary>
        /// Invoked at the start of each query, so every call owns and disposes its own context.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public ClientPhoneDataQueries(
            Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<ClientPhoneDataModel> GetAll()
        {
            using var dataContext = _dataContextFactory();
            var connection = dataContext.GetAdminConnection();
            // NOLOCK reads without shared locks, so rows may include uncommitted changes; the
            // whole table comes back unfiltered and unordered.
            using var command = new SqlCommand($@"
select 
    * 
from 
    ClientPhone with (NOLOCK) 
", connection);

            var keys = new List<ClientPhoneDataModel>();

            using var reader = command.ExecuteReader();

            while (reader.Read())
            {
                var dataModel = ToClientPhoneDataModel(reader);
                keys.Add(dataModel);
            }

            return keys;
        }

        /// <summary>
        /// Returns the ClientPhone rows whose ClientGuid and phoneguid both match a given pair; an
        /// empty list yields an empty result, and pairs with no row are simply absent.
        /// </summary>
        public List<ClientPhoneDataModel> GetAll(
            List<(ClientGuid clientGuid, Guid phoneGuid)> keys)
        {
            using var dataContext = _dataContextFactory();
            var connection = dataContext.GetAdminConnection();
            using (var command = new SqlBulkCopy(connection))
            {
                var dt = new DataTable();

                var clientGuidColumn = dt.Columns.Add("clientguid", typeof(Guid));
                clientGuidColumn.AllowDBNull = false;
                clientGuidColumn.Unique = false;

                var phoneGuidColumn = dt.Columns.Add("phoneguid", typeof(Guid));
                phoneGuidColumn.AllowDBNull = false;
                phoneGuidColumn.Unique = false;

                // The staging table must exist before WriteToServer runs, and the bulk copy and
                // the join below use this same connection because a SQL Server #temporary table is
                // visible only within its own session.
                using (var createTableCommand = new SqlCommand(dt.BuildSqlCreateTableStatement("keys"), connection))
                {
                    createTableCommand.ExecuteNonQuery();
                }

                // Unique is false, so duplicate pairs stay as separate rows, and the inner join
                // then returns the matching ClientPhone row once per duplicate.
                foreach (var key in keys)
                {
                    var dataRow = dt.NewRow();
                    dataRow["clientguid"] = key.clientGuid.ToString();
                    dataRow["phoneguid"] = key.phoneGuid.ToString();
                    dt.Rows.Add(dataRow);
                }

                command.DestinationTableName = "#keys";
                command.WriteToServer(dt);
            }

            using var selectCommand = new SqlCommand($@"
SELECT 
    ClientPhone.* 
FROM 
    ClientPhone WITH (NOLOCK) 
INNER JOIN #keys ON
    ClientPhone.ClientGuid = #keys.ClientGuid AND
    ClientPhone.phoneguid = #keys.phoneguid
", connection);

            var dataModels = new List<ClientPhoneDataModel>();

            using var reader = selectCommand.ExecuteReader();

            while (reader.Read())
            {
                var dataModel = ToClientPhoneDataModel(reader);
                dataModels.Add(dataModel);
            }

            return dataModels;
        }

        public List<(ClientGuid clientGuid, Guid phoneGuid)> GetAllKeys()
        {
            using var dataContext = _dataContextFactory();
            var connection = dataContext.GetAdminConnection();
            using var command = new SqlCommand($@"
SELECT 
    clientguid, phoneguid 
FROM 
    ClientPhone WITH (NOLOCK) 
", connection);

            var keys = new List<(ClientGuid clientGuid, Guid phoneGuid)>();

            using var reader = command.ExecuteReader();

            while (reader.Read())
            {
                // Column 0 is cast to the ClientGuid wrapper and column 1 stays a plain Guid,
                // matching the tuple's element types.
                var key = ((ClientGuid)reader.GetGuid(0), reader.GetGuid(1));
                keys.Add(key);
            }

            return keys;
        }

        public List<ClientPhoneDataModel> GetAll(ClientGuid clientGuid)
        {
            using var dataContext = _dataContextFactory();

            // With the set already loaded no query runs; otherwise GetAllFromDatabase opens a
            // second, separate context and queries the table.
            if (dataContext.ClientPhone.IsLoaded)
            {
                return dataContext.ClientPhone.GetClientPhone(clientGuid);
            }
            else
            {
                return GetAllFromDatabase(clientGuid);
            }
        }

        private List<ClientPhoneDataModel> GetAllFromDatabase(
            ClientGuid clientGuid)
        {
            using var dataContext = _dataContextFactory();
            var connection = dataContext.GetAdminConnection();
            using var command = new SqlCommand($@"
select 
    * 
from 
    ClientPhone with (NOLOCK) 
where 
    clientguid = @clientguid
", connection);

            var keys = new List<ClientPhoneDataModel>();

            command.AddWithValue("@clientguid", clientGuid);

            using var reader = command.ExecuteReader();

            while (reader.Read())
            {
                var dataModel = ToClientPhoneDataModel(reader);
                keys.Add(dataModel);
            }

            return keys;
        }

        /// <summary>
        /// Reads fields by column name, so the order of columns from select * does not matter, but
        /// each named column must be present.
        /// </summary>
        private ClientPhoneDataModel ToClientPhoneDataModel(SqlDataReader reader)
        {
            var dataModel = new ClientPhoneDataModel()
            {
                bdefault = reader.GetBool("bdefault"),
                clientguid = reader.GetGuid("clientguid"),
                dbflag = reader.GetShort("dbflag"),
                extension = reader.GetString("extension"),
                lastchangeddate = reader.GetDateTime("lastchangeddate"),
                phonetypeid = reader.GetShort("phonetypeid"),
                phoneguid = reader.GetGuid("phoneguid"),
                phonenumber = reader.GetString("phonenumber"),
            };

            return dataModel;
        }
    }
}
