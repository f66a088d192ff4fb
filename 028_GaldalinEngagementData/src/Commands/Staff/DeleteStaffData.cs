/*
 * Deletes a staff member by guid by calling the USP_StaffDel stored procedure inside a transaction
 * on the admin connection. The request type carries only the staff guid. The handler opens a
 * context from the injected factory, runs the procedure and commits, and on any exception it rolls
 * back and rethrows. What the procedure removes is decided inside it.
 */
using System;
using System.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.Models;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Staff
{
    /// <summary>
    /// Request for deleting a Staff
    /// </summary>
    public class DeleteStaffDataRequest
    {
        /// <summary>
        /// Typed staff id; it is turned into a plain Guid only when the procedure parameter is
        /// built.
        /// </summary>
        public StaffGuid StaffGuid { get; set; }
    }

    /// <summary>
    /// Typed request handler for deleting a Staff
    /// </summary>
    public class DeleteStaffDataRequestHandler : IRequestHandler<DeleteStaffDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        /// <summary>
        /// Constructor for DeleteStaffDataRequest handler
        /// </summary>
        /// <param name="dataContextFactory"></param>
        public DeleteStaffDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <inheritdoc />
        public RequestResult Handle(object request)
        {
            return Handle(request as DeleteStaffDataRequest);
        }

        #region IRequestHandler<DeleteStaffDataRequest> Members

        /// <inheritdoc />
        public RequestResult Handle(DeleteStaffDataRequest request)
        {
            using (var ctx = _dataContextFactory.Invoke())
            {
                var conn = ctx.GetAdminConnection();

                if (conn == null)
                {
                    throw new Exception("unable to acquire db connection");
                }

                // The transaction wraps the procedure call, so whatever it changes is committed or
                // rolled back as one unit.
                using (var trn = conn.BeginTransaction())
                {
                    try
                    {
                        using (var cmd = conn.CreateCommand())
                        {
                            // Enlist the command in the current transaction.
                            cmd.Transaction = trn;

                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.CommandText = @"USP_StaffDel";
                            // The two explicit casts convert StaffGuid to EntityGuid and then to
                            // Guid, so the parameter is sent as a plain Guid value.
                            cmd.AddWithValue("@STAFFGUID", (Guid)(EntityGuid)request.StaffGuid);
                            cmd.ExecuteNonQuery();
                        }

                        trn.Commit();
                    }
                    catch (Exception)
                    {
                        if (trn != null)
                        {
                            trn.Rollback();
                        }

                        throw;
                    }
                }

                // Returned only when the commit succeeded.
                return RequestResult.Completed;
            }
        }

        #endregion
    }
}
