/*
 * Reads the Bin_Binder rows that match one file room and binder pair, and maps each row to a
 * Bin_BinderDataModel. Each call gets a fresh data context from the injected factory and runs one
 * parameterised query on its admin connection. The context is disposed once the list is built.
 */
using Galdalin.CommonLibrary.Data;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data.SqlClient;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public class Bin_BinderDataQueries : IBin_BinderDataQueries
    {
        /// <summary>
        /// The factory is called once per query, so no context or connection is held between calls.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public Bin_BinderDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<Bin_BinderDataModel> GetAll(FileRoomGuid lfrGuid, BinderGuid binderGuid)
        {
            var results = new List<Bin_BinderDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                var con = dataContext.GetAdminConnection();
                // NOLOCK reads without taking shared locks, so rows from uncommitted transactions
                // can be returned. Both keys must match; if no row matches, the list comes back
                // empty.
                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    Bin_Binder  with (NOLOCK) 
where 
    LfrGuid = @LfrGuid 
    and Bid = @Bid;
", con))
                {
                    cmd.AddWithValue("@LfrGuid", lfrGuid);
                    cmd.AddWithValue("@Bid", binderGuid);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var res = ToDataModel(reader);
                            results.Add(res);
                        }
                    }
                    return results;
                }
            }
        }

        /// <summary>
        /// Maps the current reader row by column name, so these names must match the columns of
        /// Bin_Binder.
        /// </summary>
        private Bin_BinderDataModel ToDataModel(SqlDataReader reader)
        {
            return new Bin_BinderDataModel
            {
                Bid =            reader.GetGuid("Bid"),
                BinGuid =          reader.GetGuid("BinGuid"),
                LfrGuid =        reader.GetGuid("LfrGuid"),
                CreateDateTime =   reader.GetDateTime("CreateDateTime"),
                DBFlag =           reader.GetShort("DBFlag")
            };
        }
    }
}
