/*
 * Inserts one license type by calling a stored procedure with the request's values. The object
 * overload narrows to the typed overload, which traces the request, runs the insert and reports
 * completion. Each insert gets its own data context from the factory and takes that context's
 * admin connection. It then binds the parameters and executes inside a transaction that commits on
 * success, or rolls back and rethrows on failure.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using System;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Data.Helpers;

namespace Galdalin.Engagement.Data.Commands
{
   public class InsertLicenseTypeDataRequestHandler : IRequestHandler<InsertLicenseTypeDataRequest>, IRequestHandler
    {
        /// <summary>
        /// Called once per insert, and each context it returns is disposed when that insert ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public InsertLicenseTypeDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // A request of another type becomes null through as, so the typed overload throws
            // ArgumentNullException for it too.
            return Handle(request as InsertLicenseTypeDataRequest);
        }

        public RequestResult Handle(InsertLicenseTypeDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // Writes the request text to the trace before any database work, so it is logged even
            // if the insert fails.
            GaldalinTrace.WriteLine(3, request.ToString());

            InsertLicenses(request);

            // Completed is only reached when the insert returned without throwing.
            return RequestResult.Completed;
        }

        private void InsertLicenses(InsertLicenseTypeDataRequest dataRequest)
        {
            using (ISqlDataContext context = _dataContextFactory())
            {
                if (context == null)
                {
                    throw new InvalidOperationException("Data context is not available.");
                }

                SqlConnection connection = context.GetAdminConnection();
                if (connection == null)
                {
                    throw new InvalidOperationException("Failed to get SQL connection.");
                }

                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;

                    command.CommandText = "USP_LU_LicenseType_Ins";

                    command.Parameters.AddWithValue("@LicenseTypeId", dataRequest.LicenseTypeId);
                    command.AddWithNotNullStringValue("@ModuleName", dataRequest.ModuleName);
                    command.Parameters.AddWithValue("@LicenseCount", dataRequest.EncryptedLicense);
                    command.Parameters.AddWithValue("@AccountNo", dataRequest.AccountNo);
                    // Null codes are sent as DBNull so the procedure receives SQL NULL rather than
                    // the parameter being left out.
                    command.Parameters.AddWithValue("@GroupCode", dataRequest.GroupCode ?? (object)DBNull.Value);
                    command.Parameters.AddWithValue("@ProductCode", dataRequest.ProductCode ?? (object)DBNull.Value);
                    command.Parameters.AddWithValue("@ProductID", dataRequest.ProductId);
                    command.Parameters.AddWithValue("@BrandID", dataRequest.BrandId);
                    // Declared as an output DateTime parameter for the procedure to fill.
                    SqlParameter parametetr = command.CreateParameter();
                    parametetr.ParameterName = "@DateModified";
                    parametetr.Direction = ParameterDirection.Output;
                    parametetr.DbType = DbType.DateTime;
                    command.Parameters.Add(parametetr);

                    try
                    {
                        // The transaction is begun on the same connection and attached to the
                        // command, so the commit or rollback covers the procedure's changes.
                        command.Transaction = connection.BeginTransaction();
                        command.ExecuteNonQuery();
                        command.Transaction.Commit();
                    }
                    catch (Exception)
                    {
                        command.Transaction.Rollback();
                        throw;
                    }
                }
            }
        }
    }
}
