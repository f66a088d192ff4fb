/*
 * Inserts one TrialBalance row from an AddTrialBalanceDataRequest. Each call creates a data
 * context from the injected factory and disposes it afterwards. The connection is chosen by the
 * request's file room and binder. The four identifiers are passed as plain Guid parameters.
 */
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Data.SqlClient;

namespace Galdalin.Engagement.Data.Commands.TrialBalance
{
    public class AddTrialBalanceDataRequestHandler : IRequestHandler<AddTrialBalanceDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public AddTrialBalanceDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // A request of any other type becomes null here, and the typed overload then fails on
            // its first member access.
            return Handle(request as AddTrialBalanceDataRequest);
        }
        public RequestResult Handle(AddTrialBalanceDataRequest request)
        {
            using (var dbContext = _dataContextFactory())
            {
                // Because the connection is looked up by file room and binder, both must be set. A
                // null result stops the call before any SQL runs.
                var conn = dbContext.GetBinConnection(request.FileRoomGuid, request.BinderGuid);

                if (conn == null)
                {
                    throw new Exception("unable to acquire db connection");
                }

                using (var command = conn.CreateCommand())
                {
                    command.CommandText = @"
INSERT INTO TrialBalance (
LfrGuid, 	
Bid,
Did,
TrialBalanceGuid)
VALUES ( 
@fileRoomGuid, 
@binderGuid,
@workpaperGuid,  
@trialBalanceGuid)";

                    // Each typed identifier is cast through EntityGuid to Guid, so the parameter
                    // carries a Guid value rather than the wrapper type.
                    command.AddWithValue("@fileRoomGuid", (Guid)(EntityGuid)request.FileRoomGuid);
                    command.AddWithValue("@binderGuid", (Guid)(EntityGuid)request.BinderGuid);
                    command.AddWithValue("@workpaperGuid", (Guid)(EntityGuid)request.WorkpaperGuid);
                    command.AddWithValue("@trialBalanceGuid", (Guid)(EntityGuid)request.TrialBalanceGuid);

                    command.ExecuteNonQuery();
                }
            }

            // Completed is returned only after the insert has run. Any SQL error propagates as an
            // exception.
            return RequestResult.Completed;
        }
    }
}
