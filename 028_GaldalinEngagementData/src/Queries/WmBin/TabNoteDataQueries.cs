using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Galdalin.Engagement.Data.Queries.WmBin
{
    /// <summary>
    /// Reads notes attached to a single tab from the binder's own database; each call opens and
    /// disposes its own data context.
    /// </summary>
    public class TabNoteDataQueries : ITabNoteDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public TabNoteDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Gets all of the TabNoteDataModels for the target file room, binder, and tab
        /// </summary>
        /// <param name="fileRoomGuid">The file room GUID.</param>
        /// <param name="binderGuid">The binder GUID.</param>
        /// <param name="tabGuid">The tab GUID.</param>
        /// <returns>A list of TabNoteDataModels.</returns>
        public List<TabNoteDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, TabGuid tabGuid)
        {
            var res = new List<TabNoteDataModel>();
            using (var context = _dataContextFactory())
            {
                SqlConnection connection = context.GetBinConnection(fileRoomGuid, binderGuid);
                // A binder whose database cannot be resolved yields an empty list,
                // indistinguishable from a tab with no notes.
                if (connection == null) return res;
                using (SqlCommand command = new SqlCommand(@"
select 
    * 
from 
    TabNote with (NOLOCK) 
where 
    LfrGuid = @fileRoomGuid 
    and Bid = @binderGuid 
    and Tab = @tabGuid
", connection))
                {
                    command.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    command.AddWithValue("@binderGuid", binderGuid);
                    command.AddWithValue("@tabGuid", tabGuid);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var tabData = ToDataModel(reader);
                            res.Add(tabData);
                        }
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Converts a SqlDataReader into a TabNoteDataModel.
        /// </summary>
        /// <param name="reader">The SqlDataReader to convert into a data model.</param>
        /// <returns>The data model holding the values read by the passed SqlDataReader.</returns>
        private TabNoteDataModel ToDataModel(SqlDataReader reader)
        {
            // response and createdby are read as non-nullable Guids; a NULL clearedby on an
            // uncleared note is read as Guid.Empty, and dtcleared, version, location and
            // lastchangeddate accept NULL.
            return new TabNoteDataModel {
                tabnoteguid = reader.GetGuid("tabnoteguid"),
                Bid = reader.GetGuid("Bid"),
                LfrGuid = reader.GetGuid("LfrGuid"),
                Tab = reader.GetGuid("Tab"),
                response = reader.GetGuid("response"),
                tabnotetypeid = reader.GetShort("tabnotetypeid"),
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
