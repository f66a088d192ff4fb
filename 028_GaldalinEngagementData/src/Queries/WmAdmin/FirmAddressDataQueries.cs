/*
 * Fetches FirmAddress rows for one file room guid and address guid from the admin database and
 * maps each to a FirmAddressDataModel. GetAll builds its own data context from the injected
 * factory, runs a parameterized NOLOCK select on the admin connection and passes every row to
 * ToFirmAddressDataModel, returning an empty list when nothing matches.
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
    public class FirmAddressDataQueries : IFirmAddressDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public FirmAddressDataQueries(
            Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<FirmAddressDataModel> GetAll(
            FileRoomGuid lfrguid,
            Guid firmaddressguid)
        {
            var dataModels = new List<FirmAddressDataModel>();

            using var dataContext = _dataContextFactory();
            var connection = dataContext.GetAdminConnection();
            // NOLOCK avoids waiting on writers but can return uncommitted data; both lfrguid and
            // firmaddressguid must match for a row to be returned.
            using var command = new SqlCommand($@"
select 
    * 
from 
    FirmAddress with (NOLOCK) 
where 
    lfrguid = @lfrguid 
    and firmaddressguid = @firmaddressguid;
", connection);

            command.AddWithValue("@lfrguid", lfrguid);
            command.AddWithValue("@firmaddressguid", firmaddressguid);

            using var reader = command.ExecuteReader();

            while (reader.Read())
            {
                var dataModel = ToFirmAddressDataModel(reader);
                dataModels.Add(dataModel);
            }

            return dataModels;
        }

        /// <summary>
        /// lastchangeddate is read with GetNullableDateTime, unlike the GetDateTime used for that
        /// column in the other query classes here; every other field is copied by column name, so
        /// column order does not matter.
        /// </summary>
        private FirmAddressDataModel ToFirmAddressDataModel(SqlDataReader reader)
        {
            var dataModel = new FirmAddressDataModel()
            {
                addresstypeid = reader.GetShort("addresstypeid"),
                aptnum = reader.GetString("aptnum"),
                bdefault = reader.GetBool("bdefault"),
                city = reader.GetString("city"),
                country = reader.GetString("country"),
                firmaddressguid = reader.GetGuid("firmaddressguid"),
                firmguid = reader.GetGuid("firmguid"),
                lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
                lfrguid = reader.GetGuid("lfrguid"),
                province = reader.GetString("province"),
                state = reader.GetString("state"),
                street1 = reader.GetString("street1"),
                street2 = reader.GetString("street2"),
                zip = reader.GetString("zip"),
            };

            return dataModel;
        }
    }
}
