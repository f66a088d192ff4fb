/*
 * Reads FirmPhone rows for one firm and phone through the admin connection of a context created
 * per call, and maps each row to a FirmPhoneDataModel.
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
    public class FirmPhoneDataQueries : IFirmPhoneDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public FirmPhoneDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            this._dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Returns every FirmPhone row that matches both lfrguid and phoneguid. No match gives an
        /// empty list, and the rows come back in no specified order.
        /// </summary>
        public List<FirmPhoneDataModel> GetAll(FileRoomGuid lfrguid, Guid phoneguid)
        {
            var result = new List<FirmPhoneDataModel>();

            using (var context = _dataContextFactory())
            {
                var connection = context.GetAdminConnection();

                using (var command = new SqlCommand(@"
select 
    * 
from 
    FirmPhone with (NOLOCK) 
where 
    lfrguid = @lfrguid 
    and phoneguid = @phoneguid;
", connection))
                {
                    // The FileRoomGuid is passed to AddWithValue as it is, without the
                    // EntityGuid-to-Guid conversion that the Firm queries apply.
                    command.AddWithValue("@lfrguid", lfrguid);
                    command.AddWithValue("@phoneguid", phoneguid);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dm = ToFirmPhoneDataModel(reader);
                            result.Add(dm);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Maps columns by name. Here lastchangeddate is read as a nullable date, while phonetypeid
        /// and bdefault are read as non-nullable values.
        /// </summary>
        FirmPhoneDataModel ToFirmPhoneDataModel(SqlDataReader reader)
        {
            return new FirmPhoneDataModel
            {
                bdefault = reader.GetBool("bdefault"),
                extension = reader.GetString("extension"),
                firmguid = reader.GetGuid("firmguid"),
                lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
                lfrguid = reader.GetGuid("lfrguid"),
                phonetypeid = reader.GetShort("phonetypeid"),
                phoneguid = reader.GetGuid("phoneguid"),
                phonenumber = reader.GetString("phonenumber")
            };
        }
    }
}
