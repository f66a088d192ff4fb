/*
 * Reads history entries for one workpaper from the DocHist table of a binder and maps them to
 * DocHistDataModel objects. Both public methods create a data context from the injected factory,
 * get the binder's connection, and return an empty result when there is none. Otherwise they run
 * the same select filtered by file room, binder and the did column. GetAll returns every matching
 * row, while Get returns only the first one read, using the shared ToDataModel mapper.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Diagnostics;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin
{
    /// <summary>
    /// Data queries for workpaper history in a binder
    /// </summary>
    [LogDataStoreCalls]
    public class WorkpaperHistoryDataQueries : IWorkpaperHistoryDataQueries
    {
        /// <summary>
        /// Called once per public method to create a data context that the method disposes when its
        /// using block ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        /// <summary>
        /// <see cref="WorkpaperHistoryDataQueries"/>
        /// </summary>
        public WorkpaperHistoryDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Get workpaper history for specific workpaper
        /// </summary>
        public List<DocHistDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            // Built before the lookup so that a binder without a connection returns an empty list
            // rather than null.
            var result = new List<DocHistDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                // A null connection means the binder cannot be queried, so the empty list is
                // returned at once.
                var connection = dataContext.GetBinConnection(fileRoomGuid, binderGuid);
                if (connection == null)
                    return result;

                // The workpaper GUID is compared with did, so all history rows of that document
                // are matched, one per recorded transaction.
                using (var sqlCommand = new SqlCommand(@"
select 
    * 
from 
    DocHist with (NOLOCK) 
where 
    lfrguid = @fileRoomGuid 
    and bid = @binderGuid 
    and did = @workpaperGuid
", connection))
                {
                    sqlCommand.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    sqlCommand.AddWithValue("@binderGuid", binderGuid);
                    sqlCommand.AddWithValue("@workpaperGuid", workpaperGuid);

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        // Rows are added in server order; there is no ORDER BY, so the list is not
                        // sorted by dttran.
                        while (reader.Read())
                        {
                            var model = ToDataModel(reader);
                            result.Add(model);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Get a specific workpaper history item
        /// </summary>
        public DocHistDataModel Get(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            // Runs exactly the same query as GetAll, so a workpaper with several history rows has
            // just one of them returned.
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetBinConnection(fileRoomGuid, binderGuid);
                if (connection == null)
                    return null;

                using (var sqlCommand = new SqlCommand(@"
select 
    * 
from 
    DocHist with (NOLOCK) 
where 
    lfrguid = @fileRoomGuid 
    and bid = @binderGuid 
    and did = @workpaperGuid
", connection))
                {
                    sqlCommand.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    sqlCommand.AddWithValue("@binderGuid", binderGuid);
                    sqlCommand.AddWithValue("@workpaperGuid", workpaperGuid);

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        // Without an ORDER BY, which history row is read first is left to the
                        // server; null is returned when no row matches or no connection exists.
                        if (reader.Read())
                            return ToDataModel(reader);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Create a data model from a SqlDataReader
        /// </summary>
        private DocHistDataModel ToDataModel(SqlDataReader reader)
        {
            // Maps the reader's current row and must follow a Read that returned true; dttran uses
            // the non-nullable date getter, unlike the nullable dates in the conflict mapper.
            return new DocHistDataModel
            {
                dochistguid = reader.GetGuid("dochistguid"),
                bid = reader.GetGuid("bid"),
                LfrGuid = reader.GetGuid("LfrGuid"),
                did = reader.GetGuid("did"),
                trantype = reader.GetInt("trantype"),
                dttran = reader.GetDateTime("dttran"),
                docname = reader.GetString("docname"),
                docindex = reader.GetString("docindex"),
                performedby = reader.GetGuid("performedby"),
                dbflag = reader.GetInt("dbflag"),
                version = reader.GetDouble("version")
            };
        }
    }
}
