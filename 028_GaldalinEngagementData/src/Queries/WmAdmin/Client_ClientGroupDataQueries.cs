/*
 * Fetches the Client_ClientGroup rows that link one client to one client group and maps each to a
 * Client_ClientGroupDataModel. GetAll builds a fresh data context from the injected factory, binds
 * both keys as parameters, runs a NOLOCK select on the admin connection and passes every row to
 * ToClient_ClientGroupDataModel.
 */
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    [Log]
    public class Client_ClientGroupDataQueries : IClient_ClientGroupDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public Client_ClientGroupDataQueries(
            Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<Client_ClientGroupDataModel> GetAll(
            ClientGuid clientGuid,
            Guid clientGroupGuid)
        {
            var dataModels = new List<Client_ClientGroupDataModel>();

            using var dataContext = _dataContextFactory();
            var connection = dataContext.GetAdminConnection();
            // A row must match both keys; when nothing matches, the list comes back empty rather
            // than null.
            using var command = new SqlCommand($@"
select 
    * 
from 
    Client_ClientGroup with (NOLOCK) 
where 
    ClientGuid = @ClientGuid 
    and ClientGroupGuid = @ClientGroupGuid;
", connection);

            command.AddWithValue("@ClientGuid", clientGuid);
            command.AddWithValue("@ClientGroupGuid", clientGroupGuid);

            using var reader = command.ExecuteReader();

            while (reader.Read())
            {
                var dataModel = ToClient_ClientGroupDataModel(reader);
                dataModels.Add(dataModel);
            }

            return dataModels;
        }

        /// <summary>
        /// Columns are found by name, so select * column order is irrelevant; only these four
        /// fields are copied.
        /// </summary>
        private Client_ClientGroupDataModel ToClient_ClientGroupDataModel(SqlDataReader reader)
        {
            var dataModel = new Client_ClientGroupDataModel()
            {
                dbflag = reader.GetShort("dbflag"),
                lastchangeddate = reader.GetDateTime("lastchangeddate"),
                ClientGuid = reader.GetGuid("ClientGuid"),
                ClientGroupGuid = reader.GetGuid("ClientGroupGuid"),
            };

            return dataModel;
        }
    }
}
