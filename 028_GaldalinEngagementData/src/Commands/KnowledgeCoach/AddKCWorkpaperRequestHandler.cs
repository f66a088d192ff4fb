/*
 * Inserts one workpaper row into the binder database chosen by the request's KCBinderGuid, inside
 * a transaction that it opens and closes itself. The untyped Handle only checks for null and
 * forwards to the typed overload. That overload traces the request, builds a fresh data context,
 * gets the binder connection, runs the parameterised INSERT and commits. Any exception from the
 * insert or the commit rolls back and is rethrown, so RequestResult.Completed is returned only
 * after a successful commit.
 */
using System;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.Data.Commands.KnowledgeCoach
{
    public class AddKCWorkpaperRequestHandler : IRequestHandler<AddKCWorkpaperRequest>, IRequestHandler
    {
        /// <summary>
        /// The factory runs once per Handle call and the context is disposed at the end of that
        /// call, so no context is shared across requests.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;
        public AddKCWorkpaperRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            // The as cast yields null for any other request type, so a wrong type also ends in
            // ArgumentNullException from the typed overload, not an InvalidCastException.
            return Handle(request as AddKCWorkpaperRequest);
        }

        public RequestResult Handle(AddKCWorkpaperRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            // AddKCWorkpaperRequest does not override ToString, so this traces its type name, not
            // its field values.
            GaldalinTrace.WriteLine(3u, request.ToString());

            using (ISqlDataContext ctx = _dataContextFactory())
            {
                // A null connection fails fast with a plain Exception, before any transaction
                // exists that would need rolling back.
                SqlConnection dataConnection = ctx.GetKCBinConnection(request.KCBinderGuid);
                if (dataConnection == null)
                    throw new Exception("unable to acquire db connection");

                using (SqlTransaction txn = dataConnection.BeginTransaction())
                {
                    try
                    {
                        using (SqlCommand sqlCmd = dataConnection.CreateCommand())
                        {
                            // A command on a connection with a pending local transaction must be
                            // given that transaction, or ExecuteNonQuery throws
                            // InvalidOperationException.
                            sqlCmd.Transaction = txn;
                            // LastUpdatedDtTm takes GETUTCDATE() on the server, so every row gets
                            // the database clock in UTC, not a client time. The VALUES list
                            // follows the column list position by position.
                            sqlCmd.CommandText = @"
INSERT INTO [BinderData].[Workpaper]
           ([KCWorkpaperGuid]
           ,[KCBinderGuid]
           ,[WorkpaperGuid]
           ,[TitleVersionID]
           ,[AssociationTypeID]
           ,[AssociationName]
           ,[WorkpaperDefinitionID]
           ,[NotificationDataChangeFlg]
           ,[WorkpaperState]
           ,[RollForwardSettings]
           ,[CopyPasteSettings]
           ,[UpdateWorkpaperSettings]
           ,[LastUpdatedDtTm]
           ,[Version]
           ,[SyncLastUpdated]
           ,[WorkpaperReferencesInfo]
           ,[WorkpaperDiagnosticsInfo]
           ,[WorkpaperOtherInfo])
values (
@kcworkpaperGUID,
@kcBinderGuid,
@workpaperGuid,
@titleVersion,
@assocType,
@assocName,
@wpdefID,
@notificaitonFlg,
@wpState,
@rfSettings,
@copySettings,
@updateSettings,
GETUTCDATE(),
@version,
@syncLastUpdated,
@wpRefInfo,
@wpDiagnosticsInfo,
@workpaperOtherInfo)";
                            sqlCmd.Parameters.AddWithValue("@kcworkpaperGUID", request.KCWorkpaperGuid);
                            sqlCmd.Parameters.AddWithValue("@kcBinderGuid", request.KCBinderGuid);
                            sqlCmd.Parameters.AddWithValue("@workpaperGuid", request.WorkpaperGuid);
                            sqlCmd.Parameters.AddWithValue("@titleVersion", request.TitleVersionID);
                            sqlCmd.Parameters.AddWithValue("@assocType", request.AssociationTypeID);
                            // The cast to object lets ?? join a string with DBNull.Value, and a
                            // null name then becomes a NULL column value.
                            sqlCmd.Parameters.AddWithValue("@assocName", (object)request.AssociationName ?? DBNull.Value);
                            sqlCmd.Parameters.AddWithValue("@wpdefID", request.WorkpaperDefinitionID);
                            sqlCmd.Parameters.AddWithValue("@notificaitonFlg", request.NotificationDataChangeFlg);
                            sqlCmd.Parameters.AddWithValue("@wpState", request.WorkpaperState);
                            sqlCmd.Parameters.AddWithValue("@rfSettings", request.RollForwardSettings);
                            sqlCmd.Parameters.AddWithValue("@copySettings", request.CopyPasteSettings);
                            sqlCmd.Parameters.AddWithValue("@updateSettings", request.UpdateWorkpaperSettings);
                            sqlCmd.Parameters.AddWithValue("@version", request.Version);
                            sqlCmd.Parameters.AddWithValue("@syncLastUpdated", request.SyncLastUpdated);
                            sqlCmd.Parameters.AddWithValue("@wpRefInfo", (object)request.WorkpaperReferencesInfo ?? DBNull.Value);
                            sqlCmd.Parameters.AddWithValue("@wpDiagnosticsInfo", (object)request.WorkpaperDiagnosticsInfo ?? DBNull.Value);
                            sqlCmd.Parameters.AddWithValue("@workpaperOtherInfo", (object)request.WorkpaperOtherInfo ?? DBNull.Value);
                            // The affected-row count is ignored; an error reaches the caller only
                            // as an exception from ExecuteNonQuery.
                            sqlCmd.ExecuteNonQuery();
                        }
                        // The commit comes only after the command has been disposed and the insert
                        // has succeeded.
                        txn.Commit();
                    }
                    catch (Exception)
                    {
                        // The bare throw rethrows the original exception with its stack intact
                        // after the rollback.
                        txn.Rollback();
                        throw;
                    }
                }
            }
            return RequestResult.Completed;
        }
    }
}
