/*
 * Overwrites every editable column of one Doc row in a binder database with the values in the
 * request's data model, and can also record the change as a DocHist entry. Each call opens a fresh
 * data context and takes a bin connection for the file room and binder. It runs an UPDATE keyed by
 * the file room, binder and document GUIDs. Only when a history transaction type is given does it
 * then insert one history row on the same connection. No transaction is opened here, so the two
 * statements are not applied as one unit.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Galdalin.CommonLibrary.Infrastructure.Logic;
using Galdalin.CommonLibrary.Infrastructure.Requests;

using Galdalin.Engagement.Data.Models;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands
{
    public class UpdateWorkpaperPropertiesDataRequestHandler
        : IRequestHandler<UpdateWorkpaperPropertiesDataRequest>
    {
        /// <summary>
        /// Called once per Handle call; the data context it returns is disposed when that call
        /// ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public UpdateWorkpaperPropertiesDataRequestHandler(
            Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // Non-generic entry point; it hands the request to the typed overload through an as
            // cast.
            return Handle(request as UpdateWorkpaperPropertiesDataRequest);
        }

        public RequestResult Handle(UpdateWorkpaperPropertiesDataRequest request)
        {
            using (var dataContext = _dataContextFactory())
            {
                // The model's LfrGuid and ItemId are cast to the file room and binder key types to
                // choose the binder's database. The same ItemId value is bound below as @bid.
                var conn = dataContext.GetBinConnection((FileRoomGuid)request.DataModel.LfrGuid, (BinderGuid)request.DataModel.ItemId);
                // A null connection stops the call before any SQL runs, so nothing is written.
                if (conn == null)
                {
                    throw new Exception("unable to acquire db connection");
                }

                // Every listed column is set from the model, so a caller must supply current
                // values even for fields it does not mean to change. The row is located by the
                // three key columns alone.
                using (SqlCommand command = new SqlCommand(
                        @"
UPDATE Doc
SET  dbflag = @dbflag
    ,title = @title
    ,version = @version
    ,name = @name
    ,createdby = @createdby
    ,dtcreated = @dtcreated
    ,pwd = @pwd
    ,KT_OpenedAfterRF = @KT_OpenedAfterRF
    ,LastSyncFileModifiedDate = @LastSyncFileModifiedDate
    ,LiveEditor = @LiveEditor
    ,TB_ID = @TB_ID
    ,assignto = @assignto
    ,assigntodate = @assigntodate
    ,assigntolocation = @assigntolocation
    ,checkoutby = @checkoutby
    ,checkoutlocation = @checkoutlocation
    ,deleted = @deleted
    ,deletedby = @deletedby
    ,doctype = @doctype
    ,dtdeleted = @dtdeleted
    ,dtmodified = @dtmodified
    ,ee_fileext = @ee_fileext
    ,ee_rffilepath = @ee_rffilepath
    ,ee_tbguid = @ee_tbguid
    ,freeze = @freeze
    ,indx = @indx
    ,locked = @locked
    ,modifiedby = @modifiedby
    ,rollforward = @rollforward
    ,se_grouplinkid = @se_grouplinkid
    ,se_paid = @se_paid
    ,se_ruletype = @se_ruletype
    ,se_seq = @se_seq
    ,se_status = @se_status
    ,signature = @signature
    ,tab = @tab
WHERE lfrguid = @lfrguid
  AND bid = @bid
  AND did = @did
", conn))
                {

                    command.CommandType = System.Data.CommandType.Text;
                    command.Parameters.AddWithValue("@lfrguid", request.DataModel.LfrGuid);
                    command.Parameters.AddWithValue("@bid", request.DataModel.ItemId);
                    command.Parameters.AddWithValue("@did", request.DataModel.DocumentId);

                    command.Parameters.AddWithValue("@dbflag", request.DataModel.dbflag);
                    command.Parameters.AddWithValue("@title", request.DataModel.title);
                    command.Parameters.AddWithValue("@version", request.DataModel.version);
                    command.Parameters.AddWithValue("@name", request.DataModel.name);
                    command.Parameters.AddWithValue("@createdby", request.DataModel.createdby);
                    // Nullable model values are mapped to DBNull so the column is written as SQL
                    // NULL. For example, a null dtcreated clears the stored creation date rather
                    // than leaving it as it was.
                    command.Parameters.AddWithValue("@dtcreated", request.DataModel.dtcreated ?? (object)DBNull.Value);
                    command.Parameters.AddWithValue("@pwd", request.DataModel.pwd);
                    command.Parameters.AddWithValue("@KT_OpenedAfterRF", request.DataModel.KT_OpenedAfterRF);
                    command.Parameters.AddWithValue("@LastSyncFileModifiedDate", request.DataModel.LastSyncFileModifiedDate);
                    command.Parameters.AddWithValue("@LiveEditor", request.DataModel.LiveEditor);
                    command.Parameters.AddWithValue("@TB_ID", request.DataModel.TB_ID);
                    command.Parameters.AddWithValue("@assignto", request.DataModel.assignto);
                    command.Parameters.AddWithValue("@assigntodate", request.DataModel.assigntodate ?? (object)DBNull.Value);
                    command.Parameters.AddWithValue("@assigntolocation", request.DataModel.assigntolocation ?? (object)DBNull.Value);
                    command.Parameters.AddWithValue("@checkoutby", request.DataModel.checkoutby);
                    command.Parameters.AddWithValue("@checkoutlocation", request.DataModel.checkoutlocation);
                    command.Parameters.AddWithValue("@deleted", request.DataModel.deleted);
                    command.Parameters.AddWithValue("@deletedby", request.DataModel.deletedby);
                    command.Parameters.AddWithValue("@doctype", request.DataModel.doctype);
                    command.Parameters.AddWithValue("@dtdeleted", request.DataModel.dtdeleted ?? (object)DBNull.Value);
                    command.Parameters.AddWithValue("@dtmodified", request.DataModel.dtmodified ?? (object)DBNull.Value);
                    command.Parameters.AddWithValue("@ee_fileext", request.DataModel.ee_fileext);
                    command.Parameters.AddWithValue("@ee_rffilepath", request.DataModel.ee_rffilepath);
                    // Some columns are filled from properties with other names: ee_tbguid from
                    // TableGuid, indx from IndexKey, and tab from TableId.
                    command.Parameters.AddWithValue("@ee_tbguid", request.DataModel.TableGuid);
                    command.Parameters.AddWithValue("@freeze", request.DataModel.freeze ?? (object)DBNull.Value);
                    command.Parameters.AddWithValue("@indx", request.DataModel.IndexKey);
                    command.Parameters.AddWithValue("@locked", request.DataModel.locked);
                    command.Parameters.AddWithValue("@modifiedby", request.DataModel.modifiedby);
                    command.Parameters.AddWithValue("@rollforward", request.DataModel.rollforward);
                    command.Parameters.AddWithValue("@se_grouplinkid", request.DataModel.se_grouplinkid);
                    command.Parameters.AddWithValue("@se_paid", request.DataModel.se_paid ?? (object)DBNull.Value);
                    command.Parameters.AddWithValue("@se_ruletype", request.DataModel.se_ruletype);
                    command.Parameters.AddWithValue("@se_seq", request.DataModel.se_seq);
                    command.Parameters.AddWithValue("@se_status", request.DataModel.se_status);
                    command.Parameters.AddWithValue("@signature", request.DataModel.signature);
                    command.Parameters.AddWithValue("@tab", request.DataModel.TableId);

                    // The affected-row count is discarded, so a key that matches no Doc row raises
                    // no error and still falls through to the history step.
                    command.ExecuteNonQuery();
                }
                
                // insert into dochist if workpaper history transaction type was specified
                if (request.WorkpaperHistoryTransactionType != null)
                {
                    // The history row reuses the document keys and the name, index and modifiedby
                    // values just written. The server supplies the new row key through NEWID() and
                    // the UTC time through GETUTCDATE().
                    using (SqlCommand command = new SqlCommand(
                            @"
INSERT DocHist (
    dochistguid,
    did,
    bid,
    LfrGuid,
    trantype,
    docindex,
    docname,
    dttran,
    performedby)
VALUES (
    NEWID(),
    @did,
    @bid,
    @lfrguid,
    @trantype,
    @indx,
    @name,
    GETUTCDATE(),
    @modifiedby) 
", conn))
                    {

                        command.CommandType = System.Data.CommandType.Text;
                        command.Parameters.AddWithValue("@lfrguid", request.DataModel.LfrGuid);
                        command.Parameters.AddWithValue("@bid", request.DataModel.ItemId);
                        command.Parameters.AddWithValue("@did", request.DataModel.DocumentId);

                        // The transaction type is bound exactly as the caller gave it; its value
                        // is not checked here.
                        command.Parameters.AddWithValue("@trantype", request.WorkpaperHistoryTransactionType);
                        command.Parameters.AddWithValue("@indx", request.DataModel.IndexKey);
                        command.Parameters.AddWithValue("@name", request.DataModel.name);
                        command.Parameters.AddWithValue("@modifiedby", request.DataModel.modifiedby);

                        command.ExecuteNonQuery();
                    }
                }

                // Completed is returned only when no statement threw; any failure reaches the
                // caller as an exception instead of a result value.
                return RequestResult.Completed;
            }
        }
    }
}
