/*
 * Inserts a new document row into a bin's database and, when the data context reports a central
 * file room, also writes an initial history row for it. Handle maps the request onto a
 * DocDataModel, fills fixed defaults plus the checkout and roll-forward fields, then calls
 * InsertDocument and InsertInitialDocHistSyncRecordIfCentral in that order. Each of those two
 * opens its own data context from the injected factory and gets its connection by file room and
 * binder. InsertDocument writes the modification time returned by the procedure back into the
 * model.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.ExtensionMethods;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Data.Helpers;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands
{
    public class InsertDocumentDataRequestHandler : IRequestHandler<InsertDocumentDataRequest>
    {
        private const int WorkPaperDocType = 2;
        /// <summary>
        /// The RollForward value at which the request's replacement path is kept; see
        /// SetWorkpaperDocTypeValues.
        /// </summary>
        private const int ReplaceInRollForward = 2;

        private readonly Func<ISqlDataContext> _dataContextFactory;

        public InsertDocumentDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // Null is rejected here. A non-null object of another type becomes null through the
            // cast and fails the same check in the typed overload.
            if (request == null)
                throw new ArgumentNullException("request");

            return Handle(request as InsertDocumentDataRequest);
        }

        public RequestResult Handle(InsertDocumentDataRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            GaldalinTrace.WriteLine(TraceLevels.Sql, request.ToString());

            //map documentdatamodel

            DateTime? when = request.When == DateTime.MinValue ? (DateTime?)null : request.When;
            // An unset When (DateTime.MinValue) becomes null, so the created and modified dates
            // reach the procedure as DBNull. Both the creator and the modifier come from StaffId.
            // TableGuid takes the alternate workpaper id when there is one and otherwise a newly
            // generated Guid, so each insert has a value.
            var dataModel = new DocDataModel
            {
                LfrGuid = request.FileRoomId.Guid,
                ItemId = request.BinderId.Guid,
                TableId = request.TabId.Guid,
                DocumentId = request.WorkpaperId.Guid,
                IndexKey = request.Index,
                name = request.Name,
                rollforward = request.RollForward,
                doctype = request.DocType,
                createdby = request.StaffId.Guid,
                dtcreated = when,
                modifiedby = request.StaffId.Guid,
                dtmodified = when,
                ee_fileext = request.FileExtension,
                locked = request.Locked,
                freeze = request.IsFrozen,
                TableGuid = (Guid)(request.AlternateWorkpaperId ?? (AlternateWorkpaperGuid)Guid.NewGuid()),
            };

            // The two setters write separate fields, so their relative order does not matter. Both
            // must run before the trace and the insert so that the model is complete.
            SetBasicDefaults(dataModel);
            SetWorkpaperDocTypeValues(request, dataModel);

            GaldalinTrace.WriteLine(TraceLevels.Sql, dataModel.ToString());
            // The history row is written only after the document insert returns, and an exception
            // from the insert ends Handle before that point.
            InsertDocument(dataModel);
            InsertInitialDocHistSyncRecordIfCentral(dataModel);

            return RequestResult.Completed;
        }

        private void SetWorkpaperDocTypeValues(InsertDocumentDataRequest request, DocDataModel dataModel)
        {
            // The replacement path is kept only when RollForward equals 2. For any other value the
            // field is set to null.
            dataModel.ee_rffilepath = request.RollForward == ReplaceInRollForward
                ? request.ReplaceWithInRollforward : null;
            // Central requests store Guid.Empty as checkoutby and the file room as the checkout
            // location. Other requests store the file room staff id and the user's LFR id.
            dataModel.checkoutby = request.IsCentral ? Guid.Empty : request.FileRoomStaffId.Guid;
            dataModel.checkoutlocation = request.IsCentral ? request.FileRoomId.Guid : request.UserLfrId.Guid;
        }

        private static void SetBasicDefaults(DocDataModel dataModel)
        {
            // These are fixed starting values for fields the request does not carry: empty se_ and
            // assignment ids, not deleted, and no deletion date.
            dataModel.title = string.Empty;
            dataModel.pwd = string.Empty;
            dataModel.se_paid = Guid.Empty;
            dataModel.se_seq = 0;
            dataModel.se_ruletype = "None";
            dataModel.se_status = 0;
            dataModel.se_grouplinkid = Guid.Empty;
            dataModel.deleted = false;
            dataModel.dtdeleted = null;
            dataModel.deletedby = Guid.Empty;
            dataModel.assigntolocation = Guid.Empty;
            dataModel.assignto = Guid.Empty;
            dataModel.KT_OpenedAfterRF = true;
            dataModel.LiveEditor = Guid.Empty;
            dataModel.TB_ID = "1234";
        }

        public void InsertDocument(DocDataModel dataModel)
        {
            GaldalinTrace.WriteLine(TraceLevels.Sql, dataModel.ToString());

            using (var dc = _dataContextFactory())
            {
                // The connection is chosen from the model's file room and bin, both cast to their
                // typed Guid wrappers.
                var conn = dc.GetBinConnection((FileRoomGuid)dataModel.LfrGuid, (BinderGuid)dataModel.ItemId);
                if (conn == null)
                    throw new Exception("unable to acquire db connection");

                using (var cmd = new SqlCommand("USP_DOC_INS", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@LfrGuid", dataModel.LfrGuid);
                    cmd.Parameters.AddWithValue("@bid", dataModel.ItemId);
                    cmd.Parameters.AddWithValue("@tab", dataModel.TableId);
                    cmd.Parameters.AddWithValue("@did", dataModel.DocumentId);
                    cmd.Parameters.AddWithValue("@ee_tbguid", dataModel.TableGuid);
                    cmd.AddWithNotNullStringValue("@ee_fileext", dataModel.ee_fileext);
                    cmd.AddWithNotNullStringValue("@indx", dataModel.IndexKey);
                    cmd.Parameters.AddWithValue("@name", dataModel.name);
                    cmd.AddWithNotNullStringValue("@title", dataModel.title);
                    cmd.Parameters.AddWithValue("@doctype", dataModel.doctype);
                    cmd.AddWithNotNullStringValue("@pwd", dataModel.pwd);
                    cmd.Parameters.AddWithValue("@locked", dataModel.locked);
                    cmd.Parameters.AddWithValue("@rollforward", dataModel.rollforward);
                    cmd.AddWithNotNullStringValue("@ee_rffilepath", dataModel.ee_rffilepath);
                    // A parameter whose value is null is not sent at all, so missing dates are
                    // passed as DBNull instead.
                    cmd.Parameters.AddWithValue("@dtcreated", dataModel.dtcreated.HasValue == false ? DBNull.Value : (object)dataModel.dtcreated);
                    cmd.Parameters.AddWithValue("@createdby", dataModel.createdby);
                    cmd.Parameters.AddWithValue("@dtmodified", dataModel.dtmodified.HasValue == false ? DBNull.Value : (object)dataModel.dtmodified);
                    cmd.Parameters.AddWithValue("@modifiedby", dataModel.modifiedby);
                    // A null se_paid is sent as Guid.Empty, and a blank se_ruletype below is sent
                    // as DBNull. SetBasicDefaults fills both fields, so these branches matter only
                    // when InsertDocument gets a model built elsewhere.
                    cmd.Parameters.AddWithValue("@se_paid", dataModel.se_paid == null ? Guid.Empty : dataModel.se_paid.Value);
                    cmd.Parameters.AddWithValue("@se_seq", dataModel.se_seq);
                    cmd.Parameters.AddWithValue("@se_ruletype", string.IsNullOrWhiteSpace(dataModel.se_ruletype) ? DBNull.Value : (object)dataModel.se_ruletype);
                    cmd.Parameters.AddWithValue("@se_status", dataModel.se_status);
                    cmd.Parameters.AddWithValue("@se_grouplinkid", dataModel.se_grouplinkid);
                    cmd.Parameters.AddWithValue("@deleted", dataModel.deleted);
                    cmd.Parameters.AddWithValue("@dtdeleted", dataModel.dtdeleted == null ? DBNull.Value : (object)dataModel.dtdeleted);
                    cmd.Parameters.AddWithValue("@deletedby", dataModel.deletedby);
                    cmd.Parameters.AddWithValue("@checkoutby", dataModel.checkoutby);
                    cmd.Parameters.AddWithValue("@checkoutlocation", dataModel.checkoutlocation);
                    cmd.Parameters.AddWithValue("@assignto", dataModel.assignto);
                    cmd.Parameters.AddWithValue("@assigntolocation", dataModel.assigntolocation);
                    // A null freeze value is sent as false.
                    cmd.Parameters.AddWithValue("@freeze", dataModel.freeze.HasValue && dataModel.freeze.Value);
                    cmd.Parameters.AddWithValue("@KT_OpenedAfterRF", dataModel.KT_OpenedAfterRF);
                    cmd.Parameters.AddWithValue("@LiveEditor", dataModel.LiveEditor);
                    cmd.Parameters.AddWithValue("@tb_id", dataModel.TB_ID);

                    // This output parameter is declared as DateTime so the procedure's stored
                    // modification time can be read back once ExecuteNonQuery has completed.
                    var pd = cmd.CreateParameter();
                    pd.ParameterName = "@datemodified";
                    pd.Direction = ParameterDirection.Output;
                    pd.DbType = DbType.DateTime;
                    cmd.Parameters.Add(pd);
                    cmd.ExecuteNonQuery();
                    dataModel.dtmodified = pd.Value != DBNull.Value ? (DateTime?)pd.Value : null;
                }
            }
        }

        /// <summary>
        /// Runs on a new data context, and the decision uses that context's IsCentral rather than
        /// the request's IsCentral flag used for the checkout fields.
        /// </summary>
        public void InsertInitialDocHistSyncRecordIfCentral(DocDataModel dataModel)
        {
            using (var dc = _dataContextFactory())
            {
                if (dc.IsCentral)
                {
                    var conn = dc.GetBinConnection((FileRoomGuid)dataModel.LfrGuid, (BinderGuid)dataModel.ItemId);
                    // The history row gets a server-generated id, the current UTC time, an empty
                    // name and index, and the document's creator as performer. The remaining
                    // literals in the VALUES list are fixed in the statement.
                    using (var cmd = new SqlCommand(@" 
INSERT INTO DocHist (
		dochistguid,	did,		bid,		LfrGuid,	 
		trantype,	dttran,		docname,	docindex,	
		performedby, dbflag, version
	)
	VALUES	(
		newid(),	@did,		@bid,		@LfrGuid,	
		24,	GETUTCDATE(),	'',	'',	
		@performedby, 2, 1
	)
", conn))
                    {
                        cmd.Parameters.AddWithValue("@did", dataModel.DocumentId);
                        cmd.Parameters.AddWithValue("@bid", dataModel.ItemId);
                        cmd.Parameters.AddWithValue("@lfrguid", dataModel.LfrGuid);
                        cmd.Parameters.AddWithValue("@performedby", dataModel.createdby);

                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
