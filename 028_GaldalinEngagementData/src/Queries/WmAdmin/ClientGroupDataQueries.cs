/*
 * Reads ClientGroup rows by guid over the admin connection and maps them into ClientGroupDataModel
 * objects. Both lookups invoke the factory for a fresh context, run the same filtered query and
 * map rows through ToClientGroupDataModel. Get keeps the first matching row or null, while GetAll
 * collects every match into a list, which is empty when nothing matches.
 */
namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    using Galdalin.Engagement.Data.DataModels.WmAdmin;
    using Galdalin.Engagement.Data.Messaging.Queries.WmAdmin;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using Galdalin.CommonLibrary.Data;
    using Galdalin.CommonLibrary.Data.SqlClient;

    public class ClientGroupDataQueries : IClientGroupDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public ClientGroupDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Only the first row read is mapped, and any further rows with the same guid are ignored.
        /// When no row matches, null is returned.
        /// </summary>
        public ClientGroupDataModel Get(Guid clientGroupGuid)
        {
            ClientGroupDataModel result;

            using var context = _dataContextFactory.Invoke();
            SqlConnection con = context.GetAdminConnection();

            using SqlCommand command = new SqlCommand(
                @"
select 
    * 
from 
    ClientGroup with (NOLOCK) 
where 
    ClientGroupGuid = @ClientGroupGuid;
",
                con);

            command.AddWithValue("@ClientGroupGuid", clientGroupGuid);

            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    var dataModel = ToClientGroupDataModel(reader);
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
        /// Unlike Get, no match gives an empty list rather than null, and all rows sharing the guid
        /// appear in the list.
        /// </summary>
        public List<ClientGroupDataModel> GetAll(Guid clientGroupGuid)
        {
            List<ClientGroupDataModel> result = new List<ClientGroupDataModel>();

            using var context = _dataContextFactory.Invoke();

            SqlConnection con = context.GetAdminConnection();

            using SqlCommand command = new SqlCommand(
                @"
select 
    * 
from 
    ClientGroup with (NOLOCK) 
where 
    ClientGroupGuid = @ClientGroupGuid;
",
                con);

            command.AddWithValue("@ClientGroupGuid", clientGroupGuid);

            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var dataModel = ToClientGroupDataModel(reader);
                    result.Add(dataModel);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the five columns by name, so their position in select * does not matter. All five
        /// go through non-nullable getters.
        /// </summary>
        private ClientGroupDataModel ToClientGroupDataModel(SqlDataReader reader)
        {
            var result = new ClientGroupDataModel
            {
                ClientGroupGuid = reader.GetGuid("ClientGroupGuid"),
                DBFlag = reader.GetShort("DBFlag"),
                Description = reader.GetString("Description"),
                lastchangeddate = reader.GetDateTime("lastchangeddate"),
                Name = reader.GetString("Name"),
            };
            return result;
        }
    }
}
