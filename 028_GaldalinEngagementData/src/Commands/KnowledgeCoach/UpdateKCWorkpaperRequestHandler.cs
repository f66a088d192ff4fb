/*
 * Updates a workpaper in a binder's database by calling BinderData.USP_KC_Bin_WorkpaperUpd. The
 * handler builds a data context from the injected factory and checks that both the binder and
 * workpaper GUIDs are present. It then asks the context for the connection belonging to that
 * binder and maps each request property to a stored procedure parameter. Most values travel
 * alongside a matching change-flag parameter copied straight from the request, and the call
 * returns Completed once the procedure has run.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.KnowledgeCoach
{
    public class UpdateKCWorkpaperRequestHandler : IRequestHandler<UpdateKCWorkpaperRequest>
    {
        /// <summary>
        /// Invoked once per request, so each call gets its own context, which is disposed when
        /// Handle finishes.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public UpdateKCWorkpaperRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // Only the untyped overload checks for null; the typed overload below does not.
            if (request is null) throw new ArgumentNullException("request");

            return Handle(request as UpdateKCWorkpaperRequest);
        }

        /// <summary>
        /// Validation happens inside the using block, so a context is created and disposed even
        /// when the GUID check throws.
        /// </summary>
        public RequestResult Handle(UpdateKCWorkpaperRequest request)
        {
            // create db connection
            using (ISqlDataContext ctx = _dataContextFactory.Invoke())
            {
                // validate required inputs
                if (!(request.BinderGuid.HasValue && request.WorkpaperGuid.HasValue)) { throw new Exception("Binder GUID and Workpaper GUID cannot be null"); }

                // The connection is picked per binder, so the binder GUID decides which database
                // the update reaches; .Value is safe here and below because the check above
                // passed.
                SqlConnection conn = ctx.GetKCBinConnection(request.BinderGuid.Value);
                if (conn is null) { throw new Exception("unable to acquire db connection"); };

                // Use the existing stored procedure for updating workpaper
                using (SqlCommand cmd = new SqlCommand("BinderData.USP_KC_Bin_WorkpaperUpd", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@i_uBinderGuid", request.BinderGuid.Value);
                    cmd.Parameters.AddWithValue("@i_uWorkpaperGuid", request.WorkpaperGuid.Value);
                    // TitleVersion is optional; a request without it sends a database null.
                    cmd.Parameters.AddWithValue("@i_iTitleVersionID", (object)request.TitleVersion ?? DBNull.Value);
                    // From here on each value is followed by its change-flag companion; both are
                    // passed exactly as the request holds them, with no conversion.
                    cmd.Parameters.AddWithValue("@i_cTitleVersionID_ChgFlg", request.TitleVersionID_ChgFlg);
                    cmd.Parameters.AddWithValue("@i_iAssociationTypeID", request.AssociationTypeID);
                    cmd.Parameters.AddWithValue("@i_cAssociationTypeID_ChgFlg", request.AssociationTypeID_ChgFlg);
                    cmd.Parameters.AddWithValue("@i_sAssociationName", request.AssociationName);
                    cmd.Parameters.AddWithValue("@i_cAssociationName_ChgFlg", request.AssociationName_ChgFlg);
                    // Parameter and property names differ here: KCDefinition feeds the workpaper
                    // definition ID.
                    cmd.Parameters.AddWithValue("@i_iWorkpaperDefinitionID", request.KCDefinition);
                    cmd.Parameters.AddWithValue("@i_cWorkpaperDefinitionID_ChgFlg", request.KCDefinition_ChgFlg);
                    cmd.Parameters.AddWithValue("@i_cNotificationDataChangeFlg", request.NotificationDataChangeFlg);
                    // The change flag for NotificationDataChangeFlg comes from the property named
                    // NotificationDataChangeFlg_Flag, not a _ChgFlg property.
                    cmd.Parameters.AddWithValue("@i_cNotificationDataChangeFlg_ChgFlg", request.NotificationDataChangeFlg_Flag);
                    cmd.Parameters.AddWithValue("@i_cWorkpaperState", request.WorkpaperState);
                    cmd.Parameters.AddWithValue("@i_cWorkpaperState_ChgFlg", request.WorkpaperState_ChgFlg);
                    cmd.Parameters.AddWithValue("@i_iRollForwardSettings", request.RollForwardSettings);
                    cmd.Parameters.AddWithValue("@i_cRollForwardSettings_ChgFlg", request.RollForwardSettings_ChgFlg);
                    cmd.Parameters.AddWithValue("@i_iCopyPasteSettings", request.CopyPasteSettings);
                    cmd.Parameters.AddWithValue("@i_cCopyPasteSettings_ChgFlg", request.CopyPasteSettings_ChgFlg);
                    cmd.Parameters.AddWithValue("@i_iUpdateWorkpaperSettings", request.UpdateWorkpaperSettings);
                    cmd.Parameters.AddWithValue("@i_cUpdateWorkpaperSettings_ChgFlg", request.UpdateWorkpaperSettings_ChgFlg);
                    cmd.Parameters.AddWithValue("@i_sWorkpaperReferencesInfo", request.WorkpaperReferencesInfo);
                    cmd.Parameters.AddWithValue("@i_cWorkpaperReferencesInfo_ChgFlg", request.WorkpaperReferencesInfo_ChgFlg);
                    cmd.Parameters.AddWithValue("@i_sWorkpaperDiagnosticsInfo", request.WorkpaperDiagnosticsInfo);
                    cmd.Parameters.AddWithValue("@i_cWorkpaperDiagnosticsInfo_ChgFlg", request.WorkpaperDiagnosticsInfo_ChgFlg);
                    // WorkpaperOtherInfo is filled from KCWPOtherInfo and its flag from
                    // KCWPOtherInfoChangeFlg.
                    cmd.Parameters.AddWithValue("@i_sWorkpaperOtherInfo", request.KCWPOtherInfo);
                    cmd.Parameters.AddWithValue("@i_cWorkpaperOtherInfo_ChgFlg", request.KCWPOtherInfoChangeFlg);
                    // This flag is sent as 'T' only when KCWPHasCERights is true; a request that
                    // never sets it holds false and sends 'F'.
                    cmd.Parameters.AddWithValue("@i_cWorkpaperHasCERights", request.KCWPHasCERights ? 'T' : 'F');

                    // The row count returned by ExecuteNonQuery is discarded, so an update that
                    // matches no row still reports Completed.
                    cmd.ExecuteNonQuery();
                }

                return RequestResult.Completed;
            }
        }
    }
}
