/*
 * Reads all TabNoteTo rows matching a file room, binder and tab note from the binder's own
 * connection and turns each into a TabNoteToDataModel. GetAll builds a data context from the
 * injected factory, gets the binder connection, runs one parameterized select and passes each
 * reader row to ToDataModel.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public class TabNoteToDataQueries : ITabNoteToDataQueries
{
    /// <summary>
    /// Called once per GetAll, so each query gets its own data context, disposed when the query
    /// ends.
    /// </summary>
    private readonly Func<ISqlDataContext> _dataContextFactory;

    public TabNoteToDataQueries(Func<ISqlDataContext> dataContextFactory)
    {
        _dataContextFactory = dataContextFactory;
    }

    public List<TabNoteToDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, TabNoteGuid tabNoteGuid)
    {
        var models = new List<TabNoteToDataModel>();

        using (var engDb = _dataContextFactory())
        {
            var connection = engDb.GetBinConnection(fileRoomGuid, binderGuid);
            // A missing binder connection yields an empty list, not null, the same result as no
            // matching rows.
            if (connection == null)
            {
                return models;
            }

            // NOLOCK reads without shared locks, so rows from uncommitted transactions can be
            // returned.
            using (var queryCommand = new System.Data.SqlClient.SqlCommand(@"
select 
    * 
from 
    TabNoteTo with (NOLOCK) 
where 
    LfrGuid = @fileRoomGuid 
    and Bid = @binderGuid
    and tabnoteguid = @tabNoteGuid
", connection))
            {
                queryCommand.AddWithValue("@fileRoomGuid", fileRoomGuid);
                queryCommand.AddWithValue("@binderGuid", binderGuid);
                queryCommand.AddWithValue("@tabNoteGuid", tabNoteGuid);

                using (var reader = queryCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var model = ToDataModel(reader);
                        models.Add(model);
                    }
                }
            }
        }

        return models;
    }

    /// <summary>
    /// Copies only four Guid columns, though the query selects every column.
    /// </summary>
    private TabNoteToDataModel ToDataModel(System.Data.SqlClient.SqlDataReader reader)
    {
        return new TabNoteToDataModel
        {
            tabnoteguid = reader.GetGuid("tabnoteguid"),
            Bid = reader.GetGuid("Bid"),
            LfrGuid = reader.GetGuid("LfrGuid"),
            staffguid = reader.GetGuid("staffguid"),
        };
    }
}
