/*
 * Reads every sign-off recorded for one workpaper in a binder from the DocSignOff table of that
 * binder's own database. GetAll makes a fresh data context, gets the binder connection from it and
 * runs a query filtered by file room, binder and workpaper. It maps each row through ToDataModel
 * into the list it returns.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.Data.Queries.WmBin
{
    [Log]
    public class WorkpaperSignOffDataQueries : IWorkpaperSignOffDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public WorkpaperSignOffDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<DocSignOffDataModel> GetAll(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid,
            WorkpaperGuid workpaperGuid)
        {
            using (var dataContext = _dataContextFactory.Invoke())
            {
                var binConnection = dataContext.GetBinConnection(fileRoomGuid, binderGuid);
                // The list is created before the null check, so a binder with no connection gives
                // an empty list that callers cannot tell apart from a workpaper with no sign-offs.
                var results = new List<DocSignOffDataModel>();

                if (binConnection == null)
                    return results;

                using (var command = new SqlCommand(@"
select 
    * 
from 
     DocSignOff with (NOLOCK) 
where 
    lfrguid = @fileRoomGuid 
    and bid = @binderGuid 
    and did = @workpaperGuid;
", binConnection))
                {
                    command.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    command.AddWithValue("@binderGuid", binderGuid);
                    command.AddWithValue("@workpaperGuid", workpaperGuid);
                    // Rows arrive in whatever order the server returns them, since the query has
                    // no order by, so callers that need sign-offs by date must sort on dtsignoff
                    // themselves.
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                        {
                            var dataModel = ToDataModel(reader);
                            results.Add(dataModel);
                        }

                    return results;
                }
            }
        }

        /// <summary>
        /// Only lastchangeddate is read as nullable; every other column uses a non-nullable getter.
        /// Disabled sign-offs are mapped like the rest, because the query does not filter on
        /// disabled.
        /// </summary>
        private DocSignOffDataModel ToDataModel(SqlDataReader reader)
        {
            return new DocSignOffDataModel
            {
                BidGuid = reader.GetGuid("bid"),
                LfrGuid = reader.GetGuid("LfrGuid"),
                DidGuid = reader.GetGuid("did"),
                signofftypeid = reader.GetShort("signofftypeid"),
                signoffby = reader.GetGuid("signoffby"),
                dtsignoff = reader.GetDateTime("dtsignoff"),
                disabled = reader.GetBool("disabled"),
                lastchangeddate = reader.GetNullableDateTime("lastchangeddate")
            };
        }
    }
}
