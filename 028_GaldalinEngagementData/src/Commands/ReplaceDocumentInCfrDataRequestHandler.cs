/*
 * Updates one document's stored fields and then appends a history row for it, both on a connection
 * chosen by file room and binder. The Doc update, keyed by file room, binder and workpaper, runs
 * first; the DocHist insert follows on the same connection and numbers its row one past that
 * document's highest version. Any failure surfaces as an exception; otherwise the result is
 * Completed.
 */
using System;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Data.SqlClient;

namespace Galdalin.Engagement.Data.Commands
{
    public class ReplaceDocumentInCfrDataRequestHandler : IRequestHandler<ReplaceDocumentInCfrDataRequest>, IRequestHandler
    {
        /// <summary>
        /// Called once per request, and each context it returns is disposed when that request ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public ReplaceDocumentInCfrDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }
        public RequestResult Handle(object request)
        {
            // A request of another type becomes null here, and the typed overload then throws when
            // it reads LfrGuid.
            return Handle(request as ReplaceDocumentInCfrDataRequest);
        }

        public RequestResult Handle(ReplaceDocumentInCfrDataRequest request)
        {
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetBinConnection(request.LfrGuid, request.BinderId);
                // Without a binder connection neither command can run, so the request stops before
                // any change is made.
                if (connection is null)
                {
                    throw new Exception("unable to acquire db connection");
                }
                using (var command1 = new SqlCommand($@"
UPDATE Doc 
SET tab = @i_tab, 
  ee_tbguid = @i_ee_tbguid, 
  ee_fileext = @i_ee_fileext, 
  doctype = @i_doctype, 
  rollforward = @i_rollforward, 
  ee_rffilepath = @ee_rffilepath, 
  dtmodified = @i_dtmodified, 
  modifiedby = @i_modifiedby 
WHERE lfrguid = @i_LfrGuid 
  AND bid = @i_bid
  AND did = @i_did", connection))
                {
                    command1.AddWithValue("@i_LfrGuid", (EntityGuid)request.LfrGuid);
                    command1.AddWithValue("@i_bid", (EntityGuid)request.BinderId);
                    command1.AddWithValue("@i_did", (EntityGuid)request.WorkpaperId);
                    command1.AddWithValue("@i_tab", (EntityGuid)request.tab);
                    command1.AddWithValue("@i_ee_tbguid", (EntityGuid)request.ee_tbguid);
                    command1.AddWithValue("@i_ee_fileext", request.ee_fileext);
                    command1.AddWithValue("@i_doctype", request.doctype);
                    command1.AddWithValue("@i_rollforward", request.rollForward);
                    command1.AddWithValue("@ee_rffilepath", request.rollForwardFilePath);
                    command1.AddWithValue("@i_dtmodified", request.dtmodified);
                    command1.AddWithValue("@i_modifiedby", (EntityGuid)request.modifiedby);
                    // If no Doc row matches the three keys, nothing is updated and no error is
                    // raised here.
                    command1.ExecuteNonQuery();
                }

                // The LEFT JOIN keeps the Doc row when it has no history, so MAX(Version) is NULL
                // and the new version is 1; with versions 1 to 3 already stored it becomes 4. If
                // no Doc row matches, the grouped SELECT yields no rows and nothing is inserted.
                using (var command2 = new SqlCommand(@"
INSERT INTO DocHist SELECT newid(), 
@i_bid, 
@i_LfrGuid, 
@i_did, 
24, 
@i_dtmodified, 
'', 
'', 
@i_modifiedby, 
2, 
CASE WHEN MAX(DocHist.Version) IS NULL THEN 1 ELSE MAX(DocHist.Version) + 1 END 
FROM Doc LEFT JOIN DocHist ON (Doc.bid = DocHist.bid AND Doc.LfrGuid = DocHist.LfrGuid AND Doc.did = DocHist.did) 
WHERE Doc.bid = @i_bid 
    AND Doc.lfrguid = @i_LfrGuid 
    AND Doc.did = @i_did GROUP BY Doc.did, Doc.checkoutby", connection))
                {
                    // Each SqlCommand has its own parameter collection, so the shared keys are
                    // added again.
                    command2.AddWithValue("@i_LfrGuid", (EntityGuid)request.LfrGuid);
                    command2.AddWithValue("@i_bid", (EntityGuid)request.BinderId);
                    command2.AddWithValue("@i_did", (EntityGuid)request.WorkpaperId);
                    command2.AddWithValue("@i_dtmodified", request.dtmodified);
                    command2.AddWithValue("@i_modifiedby", (EntityGuid)request.modifiedby);
                    command2.ExecuteNonQuery();
                }
            }
            return RequestResult.Completed;
        }
    }
}
