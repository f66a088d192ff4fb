/*
 * Reads rows of the client table over the admin connection and maps each one into a
 * ClientDataModel. Every public method invokes the factory for its own data context and takes the
 * admin SqlConnection from it. It then runs its query, and GetAll with keys runs several
 * statements on that same connection. The reader and command are disposed before the context goes
 * out of scope. Full rows are mapped through ToClientDataModel, while the key-only methods read
 * the first column as a ClientGuid. Each query reads client with NOLOCK, so it takes no shared
 * locks on the table.
 */
namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    using Galdalin.Engagement.Data.DataModels.WmAdmin;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using Galdalin.CommonLibrary.Data;
    using Galdalin.Engagement.Infrastructure.Guids;
    using Galdalin.CommonLibrary.Infrastructure;
    using Galdalin.CommonLibrary.Data.SqlClient;
    using System.Data;
    using System.Linq;
    using Galdalin.Engagement.Data.EF.Queries;

    public class ClientDataQueries : IClientDataQueries, IDataQueries<ClientGuid, ClientDataModel>
    {
        /// <summary>
        /// The factory is invoked once per call, so no context or connection is kept by the
        /// instance or shared between calls.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public ClientDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<ClientDataModel> GetAll()
        {
            List<ClientDataModel> result = new List<ClientDataModel>();

            // Using declarations dispose in reverse order, so the reader and command go first and
            // this context last, when GetAll returns.
            using var context = _dataContextFactory.Invoke();

            SqlConnection con = context.GetAdminConnection();

            using SqlCommand command = new SqlCommand(
            @"
select 
    * 
from 
    client with (NOLOCK)
",
            con);

            // Select * returns every column, and ToClientDataModel reads them by name, so the
            // column order in the table does not matter.
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var dataModel = ToClientDataModel(reader);
                    result.Add(dataModel);
                }
            }

            return result;
        }

        /// <summary>
        /// Loads only the clients whose guid is in keys: it bulk-copies the keys into a temporary
        /// table and joins client on it. A null list throws at the foreach, and an empty list
        /// leaves the table empty and returns an empty list.
        /// </summary>
        public List<ClientDataModel> GetAll(List<ClientGuid> keys)
        {
            var result = new List<ClientDataModel>();

            using var context = _dataContextFactory.Invoke();
            var con = context.GetAdminConnection();

            // A #-prefixed temporary table exists only for the session that created it. The create
            // statement, the bulk copy and the join below must therefore all run on this same
            // connection con.
            using (var bulk = new SqlBulkCopy(con))
            {
                var table = new DataTable();
                table.Columns.Add("clientguid", typeof(Guid)).AllowDBNull = false;

                // The create statement is built from the DataTable's columns. It has to run before
                // WriteToServer, because the bulk copy writes into an existing destination table.
                using (var createTableCommand = new SqlCommand(table.BuildSqlCreateTableStatement("keys"), con))
                {
                    createTableCommand.ExecuteNonQuery();
                }

                // Duplicate keys become duplicate rows in #keys, and the inner join then returns
                // the client once per copy: keys [A, A] give two copies of client A. Keys with no
                // client row are simply dropped by the join.
                foreach (var id in keys)
                {
                    var row = table.NewRow();
                    // Converts the ClientGuid explicitly to the Guid column type. The column was
                    // declared with AllowDBNull false.
                    row["clientguid"] = (Guid)id;
                    table.Rows.Add(row);
                }

                bulk.DestinationTableName = "#keys";
                bulk.WriteToServer(table);
            }

            // The SqlBulkCopy has already been disposed here, but con is still the same session,
            // so #keys is still there for the join.
            using (SqlCommand command = new SqlCommand(
                @"
SELECT 
    client.* 
FROM 
    client WITH (NOLOCK)
INNER JOIN #keys ON
    client.clientguid = #keys.clientguid
",
            con))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dataModel = ToClientDataModel(reader);
                        result.Add(dataModel);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the clients linked to one file room through a link table. Which link table is
        /// used depends on whether the context is central.
        /// </summary>
        public List<ClientDataModel> GetAll(FileRoomGuid id)
        {
            var result = new List<ClientDataModel>();

            using var context = _dataContextFactory.Invoke();

            SqlConnection con = context.GetAdminConnection();
            string sql = string.Empty;

            // Central contexts link through CFR_Client keyed by cfrguid, and other contexts
            // through LFR_Client keyed by lfrguid. Both then match the link row's clientguid to
            // client, so a client linked twice to the same file room is returned twice.
            if (context.IsCentral)
            {
                sql = @"
SELECT c.* 
FROM 
    client c WITH (NOLOCK)
INNER JOIN 
    CFR_Client cc ON cc.cfrguid =  @fileroomId
WHERE 
    cc.clientguid = c.clientguid
";
            }
            else
            {
                sql = @"
SELECT c.* 
FROM 
    client c WITH (NOLOCK)
INNER JOIN 
    LFR_Client lc ON lc.lfrguid =  @fileroomId
WHERE 
    lc.clientguid = c.clientguid
";
            }

            using SqlCommand command = new SqlCommand(sql, con);
            // Both query texts use the single @fileroomId parameter, so the value binds the same
            // way whichever branch ran.
            command.AddWithValue("@fileroomId", (Guid)id);

            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var dataModel = ToClientDataModel(reader);
                    result.Add(dataModel);
                }
            }

            return result;
        }

        /// <summary>
        /// Only clientguid is selected, so GetGuid(0) reads it by position instead of mapping the
        /// row through ToClientDataModel.
        /// </summary>
        public List<ClientGuid> GetAllKeys()
        {
            List<ClientGuid> result = new List<ClientGuid>();

            using var context = _dataContextFactory.Invoke();

            SqlConnection con = context.GetAdminConnection();

            using SqlCommand command = new SqlCommand(
                @"
SELECT 
    clientguid 
FROM 
    client WITH (NOLOCK)
",
                con);

            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var key = (ClientGuid)reader.GetGuid(0);
                    result.Add(key);
                }
            }

            return result;

        }

        public ClientDataModel Get(ClientGuid id)
        {
            ClientDataModel result;

            using var context = _dataContextFactory.Invoke();
            SqlConnection con = context.GetAdminConnection();

            using SqlCommand command = new SqlCommand(
                @"
select 
    * 
from 
    client with (NOLOCK)
where 
    clientguid = @clientId
",
                con);

            command.AddWithValue("@clientId", (Guid)id);

            using (var reader = command.ExecuteReader())
            {
                // Only the first row is mapped. When no row matches, null is returned rather than
                // an exception being thrown.
                if (reader.Read())
                {
                    var dataModel = ToClientDataModel(reader);
                    result = dataModel;
                }
                else
                {
                    result = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns one page of client keys. PagingHelper wraps the base query with a paging clause
        /// built using OrderBy, then binds pageNumber and pageSize on the command.
        /// </summary>
        public List<ClientGuid> GetPageKeys(
            int pageNumber, int pageSize, SortHint sortHint)
        {
            List<ClientGuid> results = new List<ClientGuid>();

            using (var context = _dataContextFactory.Invoke())
            {
                var myConnection = context.GetAdminConnection();
                using (var myCommand = new SqlCommand(
                    PagingHelper.AddPagingClause(
                        @"
SELECT 
    clientguid 
FROM 
    client WITH (NOLOCK)
", sortHint, hint => OrderBy(hint)), myConnection))
                {
                    PagingHelper.AddPagingParameters(myCommand, pageNumber, pageSize);

                    using (var reader = myCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var key = (ClientGuid)reader.GetGuid(0);
                            results.Add(key);
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// The hint is ignored, so every page is cut from the same ordering by clientguid, whatever
        /// sort hint is passed.
        /// </summary>
        public string OrderBy(SortHint hint)
        {
            return " order by clientguid ";
        }

        /// <summary>
        /// Maps the current reader row by column name. The four date columns read through
        /// GetNullableDateTime can come back as null, while every other column uses a non-nullable
        /// getter.
        /// </summary>
        private ClientDataModel ToClientDataModel(SqlDataReader reader)
        {
            var result = new ClientDataModel
            {
                accams_acctnum = reader.GetString("accams_acctnum"),
                acquireddate = reader.GetNullableDateTime("acquireddate"),
                alternatetaxid = reader.GetString("alternatetaxid"),
                busactivitycode = reader.GetString("busactivitycode"),
                clientguid = reader.GetGuid("clientguid"),
                clientid = reader.GetString("clientid"),
                createdby = reader.GetGuid("createdby"),
                createddate = reader.GetDateTime("createddate"),
                credithold = reader.GetString("credithold"),
                dbflag = reader.GetShort("dbflag"),
                entitytypeid = reader.GetShort("entitytypeid"),
                fedempid = reader.GetString("fedempid"),
                fiscalyearend = reader.GetNullableDateTime("fiscalyearend"),
                industrytypeid = reader.GetShort("industrytypeid"),
                lastchangedby = reader.GetGuid("lastchangedby"),
                lastchangeddate = reader.GetDateTime("lastchangeddate"),
                name = reader.GetString("name"),
                name2 = reader.GetString("name2"),
                password = reader.GetString("password"),
                primaryemail = reader.GetString("primaryemail"),
                prospect = reader.GetString("prospect"),
                secondaryemail = reader.GetString("secondaryemail"),
                sortname = reader.GetString("sortname"),
                staffmanager = reader.GetGuid("staffmanager"),
                staffpartner = reader.GetGuid("staffpartner"),
                stateid = reader.GetString("stateid"),
                systemmodifieddate = reader.GetNullableDateTime("systemmodifieddate"),
                termdate = reader.GetNullableDateTime("termdate"),
                url = reader.GetString("url"),
                userid = reader.GetString("userid"),
            };
            return result;
        }
    }
}
