using PostSharp.Aspects;
using PostSharp.Reflection;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using Galdalin.CommonLibrary.Infrastructure.ApplicationFramework;
using Galdalin.CommonLibrary.Infrastructure.EventSourcing;
using Galdalin.CommonLibrary.Infrastructure.Cache;
using Galdalin.CommonLibrary.Infrastructure.OData;
using Galdalin.CommonLibrary.Infrastructure.Subscriptions;
using Galdalin.CommonLibrary.Infrastructure.Summary;
using Galdalin.CommonLibrary.Infrastructure.Sql;
using FastMember;

namespace Galdalin.Engagement.Data.Commands.Binder
{
    /// <summary>
    ///  Handles InsertTemplateDataRequest
    /// </summary>
    public class InsertTemplateDataRequestHandler : IRequestHandler<InsertTemplateDataRequest>
    {
        /// <summary>
        /// Factory rather than an instance, so every call opens and disposes its own data context
        /// and no connection is shared between requests.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public InsertTemplateDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        ///     Publishes an InsertTemplateDataRequest request, your repositories should subscribe to this IRequest in order to execute data retrieval
        /// </summary>
        /// <param name="request"> Should be an instance of  InsertTemplateDataRequest </param>
        /// <returns> RequestResult enum value indicating the execution result </returns>
        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            // A non-null object of another type becomes null through the "as" cast and then fails
            // the null check in the typed overload, so a wrong request type throws
            // ArgumentNullException rather than InvalidCastException.
            return Handle(request as InsertTemplateDataRequest);
        }

        /// <summary>
        ///     Publishes a RequestInstance request, your repositories should subscribe to this IRequest in order to execute data retrieval
        /// </summary>
        /// <param name="request"> Should be an instance of  InsertTemplateDataRequest </param>
        /// <returns> RequestResult enum value indicating the execution result </returns>
        public RequestResult Handle(InsertTemplateDataRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            InsertDocument(request);

            return RequestResult.Completed;
        }

        /// <summary>
        /// Runs the binder creation stored procedure on the admin connection and disposes the data
        /// context afterwards; errors from the procedure propagate as SqlException and nothing here
        /// rolls back.
        /// </summary>
        public void InsertDocument (InsertTemplateDataRequest request)
        {
           using (var dataContext = _dataContextFactory())
           {
            var conn = dataContext.GetAdminConnection();
            if (conn == null)
                throw new Exception("unable to acquire db connection");

            using (SqlCommand binFileImportSQLcmd = new SqlCommand("USP_CreateBinderFromTemplate", conn)) {    
                binFileImportSQLcmd.CommandType = CommandType.StoredProcedure;
                // The double cast unwraps the typed id through EntityGuid into a plain Guid so
                // that AddWithValue sends a uniqueidentifier parameter.
                binFileImportSQLcmd.Parameters.AddWithValue("@i_Uid", (Guid)(EntityGuid)request.StaffId);
                binFileImportSQLcmd.Parameters.AddWithValue("@i_LfrGuid", (Guid)(EntityGuid)request.FileRoomId);
                binFileImportSQLcmd.Parameters.AddWithValue("@i_NewBid", (Guid)(EntityGuid)request.BinderId);
                binFileImportSQLcmd.Parameters.AddWithValue("@i_TemplateFilePath", request.TemplateFilePath);
                // Passed as the integer 0, so AddWithValue infers an int parameter and the
                // procedure is asked not to copy that package.
                binFileImportSQLcmd.Parameters.AddWithValue("@i_bCopySEPackage", 0);
                binFileImportSQLcmd.ExecuteNonQuery();
                    }
            }
        }


    }
}
