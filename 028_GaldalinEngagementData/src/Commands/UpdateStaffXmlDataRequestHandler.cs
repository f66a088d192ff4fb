/*
 * Overwrites a staff row's XMLData and lastchangeddate by staff GUID through a parameterized text
 * command on the admin connection. It can optionally also stamp lastchangedby with that same GUID.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.Engagement.Data.Commands
{
    public class UpdateStaffXmlDataRequestHandler : IRequestHandler<UpdateStaffXmlDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public UpdateStaffXmlDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(UpdateStaffXmlDataRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            using (var context = _dataContextFactory())
            {
                var connection = context.GetAdminConnection();
                if (connection == null)
                    throw new Exception("unable to acquire db connection");

                // The lastchangedby clause and the @changedBy parameter depend on the same flag,
                // so the text never names a parameter that was not supplied.
                var lastChangedBySetting = request.UpdateLastChangedBy ? ",lastchangedby = @changedBy" : string.Empty;
                var commandText = $@"
update staff set 
     XMLData = @xmlData
    ,lastchangeddate = @changedDate
    {lastChangedBySetting}
where
    staffguid = @staffGuid
";
                using (var cmd = new SqlCommand(commandText, connection))
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.Parameters.AddWithValue("@staffGuid", (Guid)request.StaffGuid);
                    cmd.Parameters.AddWithValue("@xmlData", request.ItemData);
                    // ChangeDate is already UTC, and converting a UTC value again leaves it
                    // unchanged.
                    cmd.Parameters.AddWithValue("@changedDate", request.ChangeDate.ToUniversalTime());
                    if (request.UpdateLastChangedBy)
                        cmd.Parameters.AddWithValue("@changedBy", (Guid)request.StaffGuid);

                    // The affected row count is not checked, so a GUID that matches no staff row
                    // still completes without error.
                    cmd.ExecuteNonQuery();
                }
            }
            return RequestResult.Completed;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            // Requests of other types become null through the as cast and then hit the typed
            // overload's ArgumentNullException.
            return Handle(request as UpdateStaffXmlDataRequest);
        }
    }
}
