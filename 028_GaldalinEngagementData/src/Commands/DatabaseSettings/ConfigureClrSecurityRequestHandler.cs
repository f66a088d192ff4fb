/*
 * Handles the empty CLR security request by calling the stored procedure
 * USP_Admin_SetCLRSecurityOnAllDatabases with no parameters. It uses the trusted admin connection,
 * unlike the authorization handler, which uses the master connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.DatabaseSettings
{
    public class ConfigureClrSecurityRequestHandler : IRequestHandler<ConfigureClrSecurityRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public ConfigureClrSecurityRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // The as-cast turns a request of any other type into null, which the typed overload
            // rejects with ArgumentNullException.
            return Handle(request as ConfigureClrSecurityRequest);
        }

        [Trace]
        public RequestResult Handle(ConfigureClrSecurityRequest request)
        {
            if (request is null) { throw new ArgumentNullException("request"); }

            // create db connection
            using (ISqlDataContext ctx = _dataContextFactory.Invoke())
            {
                // A null connection from the context aborts the call before any command is built.
                SqlConnection conn = ctx.GetTrustedAdminConnection();
                if (conn is null) { throw new Exception("unable to acquire db connection"); }

                using (SqlCommand cmd = new SqlCommand("USP_Admin_SetCLRSecurityOnAllDatabases", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.ExecuteNonQuery();
                }

                return RequestResult.Completed;
            }
        }
    }
}
