/*
 * Applies one workpaper update to its binder database inside a single transaction. History rows
 * are written first by comparing the request with the stored row, then the row is overwritten, and
 * central requests also get a versioned history entry. On any failure it rolls back when it can
 * and rethrows; on success it returns Completed.
 */
using Galdalin.Engagement.Data.Aspects;
using System;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.CommonLibrary.Data.SqlClient;

namespace Galdalin.Engagement.Data.Commands.Workpaper
{
    public class UpdateWorkpaperDataRequestHandler : IRequestHandler<UpdateWorkpaperDataRequest>
    {
        /// <summary>
        /// Called once per Handle, so each update works on its own context, which the using block
        /// disposes.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public UpdateWorkpaperDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // A request of any other type becomes null through the as cast before it reaches the
            // typed overload.
            return Handle(request as UpdateWorkpaperDataRequest);
        }
        
        public RequestResult Handle(UpdateWorkpaperDataRequest request)
        {
            // Declared outside the try so the catch block can still reach it for rollback.
            SqlTransaction trans = null;

            try
            {
                using (ISqlDataContext dbContext = _dataContextFactory())
                {
                    SqlConnection conn = dbContext.GetBinConnection(request.TargetFileRoomId, request.TargetBinderId);

                    // Without a connection no transaction can begin, so the call fails before any
                    // write.
                    if (conn == null)
                    {
                        throw new Exception("unable to acquire db connection");
                    }

                    using (trans = conn.BeginTransaction())
                    {
                        // ----- Insert only if name or index changed -------//

                        using (SqlCommand cm = conn.CreateCommand())
                        {
                            cm.Transaction = trans;
                            // Both inserts read the stored Doc row, so they must run before the
                            // UPDATE below; after it, the name, index and roll-forward would
                            // already match the request and no row would be written. The first
                            // keeps the old name and index; the second records the new ones when
                            // the roll-forward value changes.
                            cm.CommandText = @"
INSERT INTO DocHist (
	dochistguid, 	
    LfrGuid, 	
    bid,
    did,
	trantype,
    dttran,
    docname,
    docindex, 
	performedby)
SELECT 
    newid(), 
    @i_LfrGuid,
    @i_bid,  
    @i_did, 
    20, 
    GETUTCDATE(), 
    name, 
    indx, 
    @i_modifiedby
FROM Doc 
WHERE lfrguid = @i_LfrGuid 
  AND bid = @i_bid
  AND did = @i_did
  AND ((@i_name <> name) OR (@i_index <> indx))

INSERT INTO DocHist (
	dochistguid, 	
    LfrGuid, 	
    bid,
    did,
	trantype,
    dttran,
    docname,
    docindex, 
	performedby)
SELECT 
    newid(), 
    @i_LfrGuid,
    @i_bid,  
    @i_did, 
    13, 
    GETUTCDATE(), 
    @i_name, 
    @i_index, 
    @i_modifiedby
FROM Doc 
WHERE lfrguid = @i_LfrGuid 
  AND bid = @i_bid
  AND did = @i_did
  AND @i_rollforward <> rollforward";

                            cm.AddWithValue("@i_LfrGuid", (Guid)request.TargetFileRoomId);
                            cm.AddWithValue("@i_bid", (Guid)request.TargetBinderId);
                            cm.AddWithValue("@i_did", (Guid)request.WorkpaperId);
                            cm.AddWithValue("@i_index", request.Index);
                            cm.AddWithValue("@i_name", request.Name);
                            cm.AddWithValue("@i_rollforward", request.RollForward);
                            cm.AddWithValue("@i_modifiedby", request.ModifiedBy);

                            cm.ExecuteNonQuery();
                        }

                        using (SqlCommand cm = conn.CreateCommand())
                        {
                            cm.Transaction = trans;
                            // dbflag | 4 sets that bit and keeps the other bits, so a stored 1
                            // becomes 5 and a stored 5 stays 5.
                            cm.CommandText = @"
UPDATE Doc 
SET 
  indx = @i_index, 
  name = @i_name, 
  ee_fileext = @i_ee_fileext, 
  doctype = @i_doctype, 
  rollforward = @i_rollforward, 
  ee_rffilepath = @ee_rffilepath, 
  dtmodified = GETUTCDATE(), 
  modifiedby = @i_modifiedby,
  dbflag =  dbflag | 4
WHERE lfrguid = @i_LfrGuid 
  AND bid = @i_bid
  AND did = @i_did";

                            cm.AddWithValue("@i_index", request.Index);
                            cm.AddWithValue("@i_name", request.Name);
                            cm.AddWithValue("@i_LfrGuid", (Guid)request.TargetFileRoomId);
                            cm.AddWithValue("@i_bid", (Guid)request.TargetBinderId);
                            cm.AddWithValue("@i_did", (Guid)request.WorkpaperId);
                            cm.AddWithValue("@i_ee_fileext", request.FileExtension);
                            // Type 21 with a non-blank SourceFilePath is stored as 2. Any other
                            // case keeps WorkpaperType, so 21 with a null or blank path stays 21.
                            cm.AddWithValue("@i_doctype", request.WorkpaperType == 21 && !string.IsNullOrWhiteSpace(request.SourceFilePath) ? 02 : request.WorkpaperType);
                            cm.AddWithValue("@i_rollforward", request.RollForward);
                            cm.AddWithValue("@ee_rffilepath", request.ReplaceFileWith);
                            cm.AddWithValue("@i_modifiedby", request.ModifiedBy);

                            cm.ExecuteNonQuery();
                        }

                        if (request.IsCentral)
                        {
                            using (SqlCommand cm = conn.CreateCommand())
                            {
                                cm.Transaction = trans;
                                // The LEFT JOIN lets a document with no history still yield a row.
                                // MAX(Version) is then NULL and the version starts at 1; otherwise
                                // it is the highest version plus 1, so versions 1 and 3 give 4.
                                // Values map to columns by position.
                                cm.CommandText = @"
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
    AND Doc.did = @i_did";

                                cm.AddWithValue("@i_LfrGuid", request.TargetFileRoomId);
                                cm.AddWithValue("@i_bid", request.TargetBinderId);
                                cm.AddWithValue("@i_did", request.WorkpaperId);
                                cm.AddWithValue("@i_modifiedby", request.ModifiedBy);
                                // Follows the same test as doctype: 2 for type 21 with a source
                                // path, otherwise 0.
                                cm.AddWithValue("@i_dbflag", request.WorkpaperType == 21 && !string.IsNullOrWhiteSpace(request.SourceFilePath) ? 2 : 0);

                                cm.ExecuteNonQuery();
                            }
                        }

                        // Reached only if every command succeeded; an earlier exception skips the
                        // commit and goes to the catch block.
                        trans.Commit();
                    }
                }
            }
            catch (Exception)
            {
                // Rollback is attempted only if a transaction was begun and still reports a
                // connection; the bare throw then keeps the original stack trace.
                if (trans != null && trans.Connection != null)
                {
                    trans.Rollback();
                }

                throw;
            }

            return RequestResult.Completed;
        }
    }
}
