/*
 * Fetches every ClientContactAddress row that belongs to a given address guid and maps each one to
 * a ClientContactAddressDataModel. GetAll gets a context from the injected factory and runs a
 * parameterized query on its admin connection. It feeds each reader row to the private mapper,
 * then the reader, command and context are disposed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public class ClientContactAddressDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;
        public ClientContactAddressDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<ClientContactAddressDataModel> GetAll(Guid addressGuid)
        {
            var dataModels = new List<ClientContactAddressDataModel>();

            using (var context = _dataContextFactory.Invoke())
            {
                var connection = context.GetAdminConnection();
                const string sql = @"
select 
    * 
from 
    ClientContactAddress with (NOLOCK) 
where 
    addressguid = @addressguid;
";
                using var command = new SqlCommand(sql, connection);
                command.AddWithValue("@addressguid", addressGuid);
                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    var dm = ToClientContactAddressDataModel(reader);
                    dataModels.Add(dm);
                }
            }
            return dataModels;
        }
        /// <summary>
        /// Maps one row by column name; unlike the client address mapper, addresstypeid here is
        /// read with the non-nullable GetShort.
        /// </summary>
        private ClientContactAddressDataModel ToClientContactAddressDataModel(SqlDataReader reader)
         => new ClientContactAddressDataModel
         {
             addressguid = reader.GetGuid("addressguid"),
             addresstypeid = reader.GetShort("addresstypeid"),
             aptnum = reader.GetString("aptnum"),
             bdefault = reader.GetBool("bdefault"),
             city = reader.GetString("city"),
             clientcontactguid = reader.GetGuid("clientcontactguid"),
             country = reader.GetString("country"),
             dbflag = reader.GetShort("dbflag"),
             lastchangeddate = reader.GetDateTime("lastchangeddate"),
             province = reader.GetString("province"),
             state = reader.GetString("state"),
             street1 = reader.GetString("street1"),
             street2 = reader.GetString("street2"),
             zip = reader.GetString("zip")
         };
    }
}
