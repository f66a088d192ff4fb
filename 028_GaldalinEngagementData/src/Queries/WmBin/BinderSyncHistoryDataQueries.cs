/*
 * Reads the sync history rows for one binder from that binder's own database connection and turns
 * each row into a data model. Each call gets a fresh data context from the factory and disposes it
 * when the query ends, so no connection state is kept between calls. If no connection can be found
 * for the file room and binder, the method returns an empty list and runs no query.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin
{
    public class BinderSyncHistoryDataQueries : IBinderSyncHistoryDataQueries
    {
        /// <summary>
        /// Called once per query, so each query owns the context it creates and disposes.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public BinderSyncHistoryDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<SyncHistDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            var result = new List<SyncHistDataModel>();
            using (var sqlDataContext = _dataContextFactory())
            {
                var connection = sqlDataContext.GetBinConnection(fileRoomGuid, binderGuid);
                // A null connection means there is no binder database to read from. Callers then
                // get an empty list, never null.
                if (connection == null)
                    return result;

                // NOLOCK reads without taking shared locks, so the results may include rows from
                // transactions that have not committed yet.
                using (var command = new SqlCommand(@"
select 
    * 
from 
    SyncHist with (NOLOCK) 
where 
    LfrGuid = @fileRoomGuid 
    and Bid = @binderGuid
", connection))
                {
                    command.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    command.AddWithValue("@binderGuid", binderGuid);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var item = ToDataModel(reader);
                            result.Add(item);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Maps the reader's current row by column name. Date, flag and source columns use nullable
        /// getters, while the guid and Description columns use plain getters.
        /// </summary>
        private SyncHistDataModel ToDataModel(SqlDataReader reader)
        {
            return new SyncHistDataModel
            {
                SyncHistGuid = reader.GetGuid("SyncHistGuid"),
                Bid = reader.GetGuid("Bid"),
                LfrGuid = reader.GetGuid("LfrGuid"),
                FileRoomGuid = reader.GetGuid("FileRoomGuid"),
                LastSyncDate = reader.GetNullableDateTime("LastSyncDate"),
                SuccessFlag = reader.GetNullableShort("SuccessFlag"),
                InitiateSource = reader.GetNullableBool("InitiateSource"),
                FileRoomType = reader.GetNullableBool("FileRoomType"),
                Description = reader.GetString("Description")
            };
        }
    }
}
