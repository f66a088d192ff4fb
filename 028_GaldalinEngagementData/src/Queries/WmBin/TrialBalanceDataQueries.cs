/*
 * Finds the TrialBalance row for one workpaper in a binder's database and maps it to a
 * TrialBalanceDataModel, or returns null when there is none. Get builds a data context from the
 * injected factory, gets the binder connection, filters by file room, binder and workpaper (Did)
 * and hands the first row to ToDataModel.
 */
using System;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public class TrialBalanceDataQueries : ITrialBalanceDataQueries
{
    private readonly Func<ISqlDataContext> _dataContextFactory;

    public TrialBalanceDataQueries(Func<ISqlDataContext> dataContextFactory)
    {
        _dataContextFactory = dataContextFactory;
    }
    
    public TrialBalanceDataModel Get(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
    {
        using (var engDb = _dataContextFactory())
        {
            var connection = engDb.GetBinConnection(fileRoomGuid, binderGuid);
            // Null here means no binder connection, which callers cannot tell apart from no
            // matching row.
            if (connection == null)
            {
                return null;
            }

            using (var queryCommand = new System.Data.SqlClient.SqlCommand(@"
select 
    * 
from 
    TrialBalance with (NOLOCK) 
where 
    LfrGuid = @fileRoomGuid 
    and Bid = @binderGuid 
    and Did = @workpaperGuid
", connection))
            {
                queryCommand.AddWithValue("@fileRoomGuid", fileRoomGuid);
                queryCommand.AddWithValue("@binderGuid", binderGuid);
                queryCommand.AddWithValue("@workpaperGuid", workpaperGuid);

                using (var reader = queryCommand.ExecuteReader())
                {
                    // Returns on the first row read, so if several rows match only one is used,
                    // and with no ORDER BY which one is not fixed.
                    while (reader.Read())
                    {
                        return ToDataModel(reader);
                    }
                }
            }

            return null;
        }
    }

    private TrialBalanceDataModel ToDataModel(System.Data.SqlClient.SqlDataReader reader)
    {
        return new TrialBalanceDataModel
        {
            Bid = reader.GetGuid("Bid"),
            LfrGuid = reader.GetGuid("LfrGuid"),
            Did = reader.GetGuid("Did"),
            TrialBalanceGuid = reader.GetGuid("TrialBalanceGuid"),
        };
    }
}
