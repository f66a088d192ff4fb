/*
 * Soft-deletes one workpaper inside a single transaction on its binder connection and records the
 * deletion in the history table. The handler logs a deletion entry for a still-active document,
 * flags the Doc row as deleted, and appends a versioned history row whose flag depends on the
 * workpaper type. It then removes the document's TrialBalance rows and, when asked, the binder's
 * KnowledgeCoach rows. All steps share the transaction, so either all of them apply on Commit or
 * the catch block rolls them back and rethrows.
 */
using System;
using System.Data.SqlClient;

using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Logic;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Workpaper
{
    public class DeleteWorkpaperDataRequestHandler
        : IRequestHandler<DeleteWorkpaperDataRequest>
    {
        /// <summary>
        /// Invoked once per Handle call to open a data context that lasts for the whole
        /// transaction.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public DeleteWorkpaperDataRequestHandler(
            Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as DeleteWorkpaperDataRequest);
        }

        public RequestResult Handle(DeleteWorkpaperDataRequest request)
        {
            // Declared outside the try so the catch block can reach it. It stays null when the
            // failure comes before BeginTransaction, such as a missing connection, and then there
            // is nothing to roll back.
            SqlTransaction trans = null;

            try
            {
                using (var dataContext = _dataContextFactory())
                {
                    var conn = dataContext.GetBinConnection(request.FileRoomGuid, request.BinderGuid);
                    if (conn == null)
                    {
                        throw new Exception("unable to acquire db connection");
                    }

                    using (trans = conn.BeginTransaction())
                    {
                        // log in dochist
                        using (var command = conn.CreateCommand())
                        {
                            command.Transaction = trans;

                            // Writes a trantype 3 entry that copies name and index from the Doc
                            // row. The deleted = 0 filter means a workpaper already marked deleted
                            // gets no entry here, so repeating the request does not log this step
                            // twice.
                            command.CommandText =
@"
INSERT INTO DocHist (
	dochistguid,
    did, 
    bid, 
    LfrGuid, 
    trantype, 
    dttran, 
    docname, 
    docindex, 
    performedby) 
SELECT 
    NEWID(),
    @i_did,
    @i_bid,
    @i_LfrGuid, 
	3,
    GETUTCDATE(),
    name,
    indx,
    @i_deletedby
FROM Doc 
WHERE lfrguid = @i_LfrGuid 
  AND bid = @i_bid 
  AND did = @i_did
  AND deleted = 0;";

                            command.AddWithValue("@i_LfrGuid", (Guid)(EntityGuid)request.FileRoomGuid);
                            command.AddWithValue("@i_bid", (Guid)(EntityGuid)request.BinderGuid);
                            command.AddWithValue("@i_did", (Guid)(EntityGuid)request.WorkpaperGuid);
                            command.AddWithValue("@i_deletedby", (EntityGuid)request.DeletedBy);

                            command.ExecuteNonQuery();
                        }

                        // delete workpaper
                        using (var command = conn.CreateCommand())
                        {
                            command.Transaction = trans;

                            // The CASE expressions keep the first deletion's date and user when
                            // the row is already deleted, so only an active row gets the current
                            // UTC time and the requesting staff GUID. dbflag | 1 sets the lowest
                            // bit and leaves the other bits as they were; for example 4 becomes 5.
                            command.CommandText =
@"
UPDATE Doc 
SET 
  deleted = 1,
  dtdeleted = (CASE WHEN deleted = 1 THEN dtdeleted ELSE GETUTCDATE() END),
  deletedby = (CASE WHEN deleted = 1 THEN deletedby ELSE @i_deletedby END),
  dbflag =  dbflag | 1
WHERE lfrguid = @i_LfrGuid 
  AND bid = @i_bid
  AND did = @i_did;";

                            command.AddWithValue("@i_LfrGuid", (Guid)(EntityGuid)request.FileRoomGuid);
                            command.AddWithValue("@i_bid", (Guid)(EntityGuid)request.BinderGuid);
                            command.AddWithValue("@i_did", (Guid)(EntityGuid)request.WorkpaperGuid);
                            command.AddWithValue("@i_deletedby", (EntityGuid)request.DeletedBy);

                            command.ExecuteNonQuery();
                        }

                        // log dochist
                        using (var command = conn.CreateCommand())
                        {
                            command.Transaction = trans;

                            // Maps the workpaper type to the value bound as @i_dbflag in the next
                            // history row. For example, type 13 gives 6, type 3 gives 0, and an
                            // unlisted type such as 7 gives 2.
                            Int16 doc_type_field = 0;
                            switch (request.WorkpaperType)
                            {
                                case 3:
                                case 21:
                                    // not visible to the client doctypes should not have x in versions field
                                    doc_type_field = 0;
                                    break;
                                case 10:
                                case 13:
                                case 14:
                                case 22:
                                case 23:
                                case 24:
                                case 25:
                                case 2000:// combined
                                    doc_type_field = 6;
                                    break;
			                    default:
                                    doc_type_field = 2;
                                    break;
                            }

                            // The INSERT has no column list, so the selected values must follow
                            // DocHist's column order. Version is one more than the highest DocHist
                            // version found for this document through the LEFT JOIN: a document
                            // with versions 1 and 2 gets 3, and one with none gets 1.
                            command.CommandText =
@"
INSERT INTO DocHist 
SELECT 
    newid(), 
    @i_bid, 
    @i_LfrGuid, 
    @i_did, 
    24, 
    GETUTCDATE(), 
    '', 
    '', 
    @i_modifiedby, 
    @i_dbflag, 
    CASE WHEN MAX(DocHist.Version) IS NULL 
        THEN 1 
        ELSE MAX(DocHist.Version) + 1 
    END 
FROM Doc 
LEFT JOIN DocHist 
    ON (Doc.bid = DocHist.bid 
    AND Doc.LfrGuid = DocHist.LfrGuid 
    AND Doc.did = DocHist.did) 
WHERE Doc.bid = @i_bid 
    AND Doc.lfrguid = @i_LfrGuid 
    AND Doc.did = @i_did;";

                            command.AddWithValue("@i_LfrGuid", (EntityGuid)request.FileRoomGuid);
                            command.AddWithValue("@i_bid", (EntityGuid)request.BinderGuid);
                            command.AddWithValue("@i_did", (EntityGuid)request.WorkpaperGuid);
                            command.AddWithValue("@i_modifiedby", (EntityGuid)request.DeletedBy);
                            command.AddWithValue("@i_dbflag", doc_type_field);

                            command.ExecuteNonQuery();
                        }

                        // Dump trial balance
                        using (var command = conn.CreateCommand())
                        {
                            command.Transaction = trans;

                            // Removes every TrialBalance row keyed to this document. This is a
                            // hard delete, unlike the flag set on Doc.
                            command.CommandText =
@"
DELETE 
FROM 
  TrialBalance 
WHERE lfrguid = @i_LfrGuid 
  AND bid = @i_bid
  AND did = @i_did;";

                            command.AddWithValue("@i_LfrGuid", (EntityGuid)request.FileRoomGuid);
                            command.AddWithValue("@i_bid", (EntityGuid)request.BinderGuid);
                            command.AddWithValue("@i_did", (EntityGuid)request.WorkpaperGuid);

                            command.ExecuteNonQuery();
                        }
                        
                        // When the flag is set, every KnowledgeCoach row for the file room and
                        // binder is deleted, not only this workpaper's rows, because the filter
                        // has no document key.
                        if (request.DeleteEmptyKcRow)
                        {
                            using (var command = conn.CreateCommand())
                            {
                                command.Transaction = trans;

                                command.CommandText =
                    @"
DELETE 
FROM 
  KnowledgeCoach 
WHERE lfrguid = @i_LfrGuid 
  AND bid = @i_bid;";

                                command.AddWithValue("@i_LfrGuid", (EntityGuid)request.FileRoomGuid);
                                command.AddWithValue("@i_bid", (EntityGuid)request.BinderGuid);

                                command.ExecuteNonQuery();
                            }
                        }

                        // Changes become visible outside the transaction only here. If this line
                        // is not reached, disposing the uncommitted transaction leaves the changes
                        // unapplied.
                        trans.Commit();
                    }
                }
            }
            catch (Exception)
            {
                if (trans != null)
                {
                    // Undoes the statements run so far; the original exception is then rethrown to
                    // the caller.
                    trans.Rollback();
                }
                throw;
            }

            // Reached only after a successful commit.
            return RequestResult.Completed;
        }
    }
}
