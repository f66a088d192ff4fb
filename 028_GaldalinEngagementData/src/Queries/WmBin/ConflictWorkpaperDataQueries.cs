/*
 * Reads conflicted workpaper rows from the DocConflict table of one binder and maps each row to a
 * DocConflictDataModel. Each public method creates a data context from the injected factory, asks
 * it for the binder's connection, and stops early if there is none. Otherwise it runs a
 * parameterised select filtered by file room and binder, and passes each row it reads to
 * ToDataModel. GetAll collects every matching row, while Get narrows the query to one document and
 * returns the first match or null.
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
    /// Data queries for conflicted workpapers in a binder
    /// </summary>
    [LogDataStoreCalls]
    public class ConflictWorkpaperDataQueries : IConflictWorkpaperDataQueries
    {
        /// <summary>
        /// Invoked once per public call to produce a fresh data context, which that call disposes
        /// at the end of its using block, so no context is shared between calls.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        /// <summary>
        /// <see cref="ConflictWorkpaperDataQueries"/>
        /// </summary>
        public ConflictWorkpaperDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Get all conflicted workpapers
        /// </summary>
        public List<DocConflictDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            // Created before the connection lookup so that a binder without a connection yields an
            // empty list, never null.
            var result = new List<DocConflictDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                // The connection is chosen per file room and binder; null means there is nothing
                // to query, and the still-empty list is returned.
                var connection = dataContext.GetBinConnection(fileRoomGuid, binderGuid);
                if (connection == null)
                    return result;

                // File room and binder are filtered again in SQL as well as by the choice of
                // connection; the NOLOCK hint reads DocConflict without taking shared locks.
                using (var sqlCommand = new SqlCommand(@"
select 
    * 
from 
    DocConflict  with (NOLOCK)
where 
    lfrguid = @fileRoomGuid 
    and bid = @binderGuid
", connection))
                {
                    sqlCommand.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    sqlCommand.AddWithValue("@binderGuid", binderGuid);

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        // One model is added per row, in the order the server returns them, since
                        // the query has no ORDER BY.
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
        /// Get specific conflicted workpaper
        /// </summary>
        public DocConflictDataModel Get(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            using (var dataContext = _dataContextFactory())
            {
                // A missing connection returns null, the same value as when no row matches, so
                // callers see both cases alike.
                var connection = dataContext.GetBinConnection(fileRoomGuid, binderGuid);
                if (connection == null)
                    return null;

                // The workpaper GUID is compared with the newdocguid column, not with did, so
                // lookups go by the conflicted document's new GUID.
                using (var sqlCommand = new SqlCommand(@"
select 
    * 
from DocConflict  with (NOLOCK)
where 
    lfrguid = @fileRoomGuid 
    and bid = @binderGuid 
    and newdocguid = @workpaperGuid
", connection))
                {
                    sqlCommand.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    sqlCommand.AddWithValue("@binderGuid", binderGuid);
                    sqlCommand.AddWithValue("@workpaperGuid", workpaperGuid);

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        // Only the first matching row is mapped; returning from inside the using
                        // blocks still disposes the reader, command and data context.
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
        private DocConflictDataModel ToDataModel(SqlDataReader reader)
        {
            // Maps the reader's current row, so it must be called only after Read has returned
            // true. Each string must name a column present in the select * result. dtcreated,
            // assigntolocation, freeze, se_paid and the other date columns use the nullable
            // getters, while every other column uses a plain getter.
            return new DocConflictDataModel
            {
                newdocguid = reader.GetGuid("newdocguid"),
                lastsyncwith = reader.GetGuid("lastsyncwith"),
                dbflag = reader.GetInt("dbflag"),
                title = reader.GetString("title"),
                version = reader.GetDouble("version"),
                name = reader.GetString("name"),
                createdby = reader.GetGuid("createdby"),
                dtcreated = reader.GetNullableDateTime("dtcreated"),
                pwd = reader.GetString("pwd"),
                bid = reader.GetGuid("bid"),
                LfrGuid = reader.GetGuid("LfrGuid"),
                KT_OpenedAfterRF = reader.GetBool("KT_OpenedAfterRF"),
                LiveEditor = reader.GetGuid("LiveEditor"),
                assignto = reader.GetGuid("assignto"),
                assigntodate = reader.GetNullableDateTime("assigntodate"),
                assigntolocation = reader.GetNullableGuid("assigntolocation"),
                checkoutby = reader.GetGuid("checkoutby"),
                checkoutlocation = reader.GetGuid("checkoutlocation"),
                deleted = reader.GetBool("deleted"),
                deletedby = reader.GetGuid("deletedby"),
                did = reader.GetGuid("did"),
                doctype = reader.GetShort("doctype"),
                dtdeleted = reader.GetNullableDateTime("dtdeleted"),
                dtmodified = reader.GetNullableDateTime("dtmodified"),
                ee_fileext = reader.GetString("ee_fileext"),
                ee_rffilepath = reader.GetString("ee_rffilepath"),
                ee_tbguid = reader.GetGuid("ee_tbguid"),
                freeze = reader.GetNullableBool("freeze"),
                indx = reader.GetString("indx"),
                locked = reader.GetBool("locked"),
                modifiedby = reader.GetGuid("modifiedby"),
                rollforward = reader.GetShort("rollforward"),
                se_grouplinkid = reader.GetGuid("se_grouplinkid"),
                se_paid = reader.GetNullableGuid("se_paid"),
                se_ruletype = reader.GetString("se_ruletype"),
                se_seq = reader.GetShort("se_seq"),
                se_status = reader.GetShort("se_status"),
                signature = reader.GetGuid("signature"),
                tab = reader.GetGuid("tab")
            };
        }
    }
}
