/*
 * Handles the empty authorization request by running the stored procedure
 * USP_Master_ConfigureSEAuthorization once, with no parameters. It runs over the trusted master
 * connection of a data context created fresh for the call, then reports completion.
 */
using System;
using System.Data.SqlClient;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.DatabaseSettings
{
    public class ConfigureAuthorizationRequestHandler : IRequestHandler<ConfigureAuthorizationRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public ConfigureAuthorizationRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // The as-cast turns a request of any other type into null, so the typed overload
            // rejects it with ArgumentNullException.
            return Handle(request as ConfigureAuthorizationRequest);
        }

        [Trace]
        public RequestResult Handle(ConfigureAuthorizationRequest request)
        {
            if (request is null) { throw new ArgumentNullException("request"); }

            // create db connection
            using (ISqlDataContext ctx = _dataContextFactory.Invoke())
            {
                SqlConnection conn = ctx.GetTrustedMasterConnection();
                if (conn is null) { throw new Exception("unable to acquire db connection"); }

                using (SqlCommand cmd = new SqlCommand("USP_Master_ConfigureSEAuthorization", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.ExecuteNonQuery();
                }

                // Completed is returned only after the procedure has run; any SQL error propagates
                // as an exception instead.
                return RequestResult.Completed;
            }
        }
    }
}
