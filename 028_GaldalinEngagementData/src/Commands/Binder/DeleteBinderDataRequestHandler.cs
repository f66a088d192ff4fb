/*
 * Deletes a binder by calling the stored procedure USP_BinderDel on the admin connection, passing
 * it the binder and file room GUIDs from the request. No transaction is opened in this code, and
 * the data context is disposed as soon as the call returns.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Binder
{
    public class DeleteBinderDataRequestHandler : IRequestHandler<DeleteBinderDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public DeleteBinderDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // Any object that is not a DeleteBinderDataRequest becomes null here, and the handler
            // then fails when it reads BinderGuid.
            return Handle(request as DeleteBinderDataRequest);
        }

        public RequestResult Handle(DeleteBinderDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                var connection = context.GetAdminConnection();
                // Thrown before any command is created, so nothing has been deleted at this point.
                if (connection == null) throw new Exception("unable to acquire db connection");

                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "USP_BinderDel";
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    // The explicit casts turn the typed wrapper identifiers into plain Guid values
                    // that SqlClient can bind.
                    command.Parameters.AddWithValue("@i_bid", (Guid)request.BinderGuid);
                    command.Parameters.AddWithValue("@i_lfrguid", (Guid)request.FileRoomGuid);

                    command.ExecuteNonQuery();
                }
            }
            return RequestResult.Completed;
        }
    }
}
