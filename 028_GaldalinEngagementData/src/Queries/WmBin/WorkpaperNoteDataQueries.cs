/*
 * Reads all notes attached to one workpaper in a binder from the DocNote table of that binder's
 * database. GetAll makes a fresh data context and gets the binder connection from it. It then
 * filters rows by file room, binder and workpaper ids and turns each row into a DocNoteDataModel
 * through ToDataModel. No state is kept between calls apart from the context factory.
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
    public class WorkpaperNoteDataQueries : IWorkpaperNoteDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public WorkpaperNoteDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<DocNoteDataModel> GetAll(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid,
            WorkpaperGuid workpaperGuid)
        {
            using (var dataContext = _dataContextFactory.Invoke())
            {
                var binConnection = dataContext.GetBinConnection(fileRoomGuid, binderGuid);
                // The list is created before the connection check, so a binder with no connection
                // returns an empty list rather than null, and callers can loop over the result
                // without a null check.
                var results = new List<DocNoteDataModel>();

                if (binConnection == null)
                    return results;

                using (var command = new SqlCommand(@"
select 
    * 
from 
    DocNote with (NOLOCK) 
where 
    lfrguid = @fileRoomGuid 
    and bid = @binderGuid 
    and did = @workpaperGuid;
", binConnection))
                {
                    command.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    command.AddWithValue("@binderGuid", binderGuid);
                    command.AddWithValue("@workpaperGuid", workpaperGuid);
                    // Rows are added in the order the server returns them, because the query has
                    // no order by clause.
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
        /// Nullable columns keep null in the model, except clearedby, which becomes Guid.Empty. For
        /// example, a note that was never cleared has dtcleared null but clearedby set to
        /// Guid.Empty, so code that checks for clearing should test dtcleared. All other columns,
        /// response included, are read with non-nullable getters.
        /// </summary>
        private DocNoteDataModel ToDataModel(SqlDataReader reader)
        {
            return new DocNoteDataModel
            {
                docnoteguid = reader.GetGuid("docnoteguid"),
                bid = reader.GetGuid("bid"),
                LfrGuid = reader.GetGuid("LfrGuid"),
                did = reader.GetGuid("did"),
                response = reader.GetGuid("response"),
                docnotetypeid = reader.GetShort("docnotetypeid"),
                subject = reader.GetString("subject"),
                note = reader.GetString("note"),
                dtcreated = reader.GetDateTime("dtcreated"),
                createdby = reader.GetGuid("createdby"),
                dtcleared = reader.GetNullableDateTime("dtcleared"),
                clearedby = reader.GetNullableGuid("clearedby") ?? Guid.Empty,
                version = reader.GetNullableDouble("version"),
                dbflag = reader.GetShort("dbflag"),
                location = reader.GetNullableGuid("location"),
                lastchangeddate = reader.GetNullableDateTime("lastchangeddate")
            };
        }
    }
}
