/*
 * Inserts one row into the KnowledgeCoach table that pairs a binder (Bid, LfrGuid) with a
 * knowledge coach binder (KCBid), using the connection the data context picks for that binder. The
 * untyped Handle casts and forwards to the typed overload. The typed overload opens a data
 * context, resolves the connection, runs a parameterized INSERT and reports completion.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.Engagement.Data.Commands.KnowledgeCoach
{
    public class AddKnowledgeCoachBinderRequestHandler : IRequestHandler<AddKnowledgeCoachBinderRequest>
    {
        /// <summary>
        /// Each Handle call creates its own data context from this factory and disposes it when the
        /// call ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public AddKnowledgeCoachBinderRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        [Log(AttributeExclude = true)]
        public RequestResult Handle(object request)
        {
            return Handle(request as AddKnowledgeCoachBinderRequest);
        }


        public RequestResult Handle(AddKnowledgeCoachBinderRequest request)
        {
            using (var dataContext = _dataContextFactory())
            {
                //use the binder connection
                var sqlBinConnection = dataContext.GetBinConnection(request.DataModel.LfrGuid, request.DataModel.Bid);
                {
                    // A null connection stops the call with an exception, so Completed is returned
                    // only after the INSERT has run.
                    if (sqlBinConnection == null)
                    {
                        throw new Exception("unable to acquire db connection");
                    }

                    using (var command = sqlBinConnection.CreateCommand())
                    {
                        command.CommandText = @"
INSERT INTO KnowledgeCoach (Bid, LfrGuid, KCBid)
VALUES(@Bid, @LfrGuid, @KCBid)";

                        // Values are bound as named parameters rather than spliced into the SQL
                        // text.
                        command.Parameters.AddWithValue("@Bid", request.DataModel.Bid);
                        command.Parameters.AddWithValue("@LfrGuid", request.DataModel.LfrGuid);
                        command.Parameters.AddWithValue("@KCBid", request.DataModel.KCBid);

                        command.ExecuteNonQuery();
                    }

                    return RequestResult.Completed;
                }
            }
        }
    }
}
