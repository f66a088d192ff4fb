/*
 * Defines a request holding a tab's three identifiers and a handler that deletes that tab by
 * calling the USP_Tab_Del stored procedure. The handler creates a context from the factory, gets
 * the binder's connection and runs the procedure inside a transaction. The transaction is
 * committed on success, or rolled back with the exception rethrown on failure. The stored
 * procedure, not this code, decides which rows the deletion touches.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Data.SqlClient;
using System.Data;

namespace Galdalin.Engagement.Data.Commands.Tab
{
    /// <summary>
    /// The file room and binder locate the connection, and all three identifiers are also passed to
    /// the stored procedure.
    /// </summary>
    public class TabDeleteDataRequest
    {
        public FileRoomGuid FileRoomGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public TabGuid TabGuid { get; set; }
    }

    public class TabDeleteDataRequestHandler : IRequestHandler<TabDeleteDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public TabDeleteDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as TabDeleteDataRequest);
        }

        public RequestResult Handle(TabDeleteDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                var connection = context.GetBinConnection(request.FileRoomGuid, request.BinderGuid);
                if (connection == null)
                {
                    throw new Exception("unable to acquire db connection");
                }

                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            // With CommandType.StoredProcedure the command text is a procedure
                            // name, and the parameters below are bound to its arguments by name.
                            command.CommandText = "USP_Tab_Del";
                            command.CommandType = CommandType.StoredProcedure;
                            command.Parameters.AddWithValue("@LfrGuid", (Guid)(EntityGuid)request.FileRoomGuid);
                            command.Parameters.AddWithValue("@bid", (Guid)(EntityGuid)request.BinderGuid);
                            command.Parameters.AddWithValue("@tab", (Guid)(EntityGuid)request.TabGuid);
                            
                            command.ExecuteNonQuery();
                        }

                        // Commit is reached only if the procedure returns without throwing, so a
                        // failed delete never leaves committed changes.
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }

            return RequestResult.Completed;
        }
    }
}
