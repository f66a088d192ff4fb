/*
 * Sets a staff member's work email by running the stored procedure USP_Admin_StaffPropertiesUpd
 * with the staff GUID and the new address. It opens a fresh data context for each request and
 * returns Completed once the call succeeds.
 */
using System;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands
{
    public class UpdateStaffEmailDataRequest
    {
        public StaffGuid StaffGuid { get; set; }

        public string Email { get; set; }
    }

    public class UpdateStaffEmailDataRequestHandler : IRequestHandler<UpdateStaffEmailDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public UpdateStaffEmailDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as UpdateStaffEmailDataRequest);
        }

        public RequestResult Handle(UpdateStaffEmailDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                var connection = context.GetAdminConnection();
                // A missing connection is turned into an explicit exception before any command is
                // built.
                if (connection == null)
                    throw new Exception("unable to acquire db connection");

                using (var cmd = new SqlCommand("USP_Admin_StaffPropertiesUpd", connection))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    // StaffGuid is converted to a plain Guid so the parameter value is a type the
                    // SQL client can map.
                    cmd.Parameters.AddWithValue("@i_staffguid", (Guid)request.StaffGuid);
                    cmd.Parameters.AddWithValue("@i_WorkEmail", request.Email);
                    cmd.ExecuteNonQuery();
                }
            }

            return RequestResult.Completed;
        }
    }
}
