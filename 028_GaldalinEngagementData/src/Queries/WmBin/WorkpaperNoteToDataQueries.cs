/*
 * Reads the NoteTo rows for a binder from that binder's own connection, either every row or only
 * the rows for one note. Both GetAll overloads follow the same steps: create a context per call,
 * resolve the connection, return an empty list if there is none, run a parameterised NOLOCK
 * select, then map each row through ToDataModel. The overloads differ only in the extra
 * DocNoteGuid filter in the second query.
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
    public class WorkpaperNoteToDataQueries : IWorkpaperNoteToDataQueries
    {
        /// <summary>
        /// Called once per query, so each query owns the context it creates and disposes.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public WorkpaperNoteToDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<NoteToDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            var result = new List<NoteToDataModel>();
            using (var sqlDataContext = _dataContextFactory())
            {
                var connection = sqlDataContext.GetBinConnection(fileRoomGuid, binderGuid);
                // With no binder connection, callers get an empty list, never null.
                if (connection == null)
                    return result;

                // The query selects every column, but ToDataModel reads only the four columns it
                // names, so any other columns are ignored.
                using (var command = new SqlCommand(@"
select 
    * 
from 
    NoteTo with (NOLOCK) 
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
        /// Narrows the first overload to one note. A note guid that matches no rows gives an empty
        /// list, not an error.
        /// </summary>
        public List<NoteToDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid,
                                            WorkpaperNoteGuid noteGuid)
        {
            var result = new List<NoteToDataModel>();
            using (var sqlDataContext = _dataContextFactory())
            {
                var connection = sqlDataContext.GetBinConnection(fileRoomGuid, binderGuid);
                if (connection == null)
                    return result;

                using (var command = new SqlCommand(@"
select 
    * 
from 
    NoteTo with (NOLOCK) 
where 
    LfrGuid = @fileRoomGuid 
    and Bid = @binderGuid 
    and DocNoteGuid = @noteGuid
", connection))
                {
                    command.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    command.AddWithValue("@binderGuid", binderGuid);
                    // Bound to the DocNoteGuid column, which adds this third condition to the
                    // shared file room and binder filter.
                    command.AddWithValue("@noteGuid", noteGuid);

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
        /// Produces one model per row. A note with several NoteTo rows, for example two staff
        /// guids, therefore yields two items with the same docnoteguid.
        /// </summary>
        private NoteToDataModel ToDataModel(SqlDataReader reader)
        {
            return new NoteToDataModel
            {
                docnoteguid = reader.GetGuid("docnoteguid"),
                staffguid = reader.GetGuid("staffguid"),
                Bid = reader.GetGuid("Bid"),
                LfrGuid = reader.GetGuid("LfrGuid")
            };
        }
    }
}
