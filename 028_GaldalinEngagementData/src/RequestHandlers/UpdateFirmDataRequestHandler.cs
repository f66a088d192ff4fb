/*
 * Writes a firm's fields to the database by running the USP_FirmUpd stored procedure on the admin
 * connection inside a transaction. Both Handle overloads reject null and then call UpdateDatabase.
 * UpdateDatabase gets a context from the injected factory and binds one parameter per request
 * field. It then commits, or on any failure rolls back and rethrows.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.Requests;

namespace Galdalin.Engagement.Data.RequestHandlers
{
    public class UpdateFirmDataRequestHandler :IRequestHandler<UpdateFirmDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public UpdateFirmDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }
        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            return Handle(request as UpdateFirmDataRequest);
        }
        public RequestResult Handle(UpdateFirmDataRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            UpdateDatabase(request);
                
            return RequestResult.Completed;
            
        }

        /// <summary>
        /// The context comes from the factory on each call, and the using block disposes it when
        /// the update ends, whether it succeeds or throws.
        /// </summary>
        private void UpdateDatabase(UpdateFirmDataRequest dataRequest)
        {
            using (var dataContext = _dataContextFactory())
            {
                if (dataContext == null)
                    throw new InvalidOperationException("Data context is not available.");

                var connection = dataContext.GetAdminConnection()
                    ?? throw new InvalidOperationException("Failed to get SQL connection.");

                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandText = "USP_FirmUpd";
                    cmd.Parameters.AddWithValue("@firmguid", dataRequest.Firmguid);
                    cmd.Parameters.AddWithValue("@lfrguid", dataRequest.Lfrguid);
                    // Optional text fields turn a null reference into DBNull.Value so the
                    // parameter is sent as SQL NULL; the object cast gives both sides of ?? the
                    // same type.
                    cmd.Parameters.AddWithValue("@name", dataRequest.Name ?? (object)System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@url", dataRequest.Url ?? (object)System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@custid", dataRequest.Custid ?? (object)System.DBNull.Value);
                    // Nullable numbers follow the same rule through HasValue: a null Firmstatus
                    // sends NULL, while a Firmstatus of 2 sends 2. Fields written without this
                    // handling, such as the guids and dates, are passed as given.
                    cmd.Parameters.AddWithValue("@firmstatus", dataRequest.Firmstatus.HasValue ? (object)dataRequest.Firmstatus.Value : System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@dtcreated", dataRequest.DateCreated);
                    cmd.Parameters.AddWithValue("@lastchangeddate", dataRequest.Lastchangeddate);
                    cmd.Parameters.AddWithValue("@modifiedby", dataRequest.Modifiedby);
                    cmd.Parameters.AddWithValue("@GroupCode", dataRequest.GroupCode.HasValue ? (object)dataRequest.GroupCode.Value : System.DBNull.Value);

                    try
                    {
                        cmd.Transaction = connection.BeginTransaction();
                        cmd.ExecuteNonQuery();
                        cmd.Transaction.Commit();
                    }
                    catch (Exception)
                    {
                        // On failure the transaction is rolled back and the original exception is
                        // rethrown with its stack intact, so nothing from a partial run stays
                        // committed.
                        cmd.Transaction.Rollback();
                        throw;
                    }

                }
            }
        }
    }
}
