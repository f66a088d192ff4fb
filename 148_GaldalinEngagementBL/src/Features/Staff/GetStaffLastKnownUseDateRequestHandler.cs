/*
 * Looks up a staff member's last known use date. It first checks that the staff member exists. It
 * then passes the request's StaffGuid, Action and date to the data layer's request sink as a data
 * request. Finally it copies the Action and DateOfAction that the sink leaves on that data request
 * back onto the caller's request, because the returned RequestResult carries only a success
 * status.
 */
using Galdalin.Engagement.BL;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using System;
using Galdalin.Engagement.Data.Commands.Staff;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Data;

namespace Galdalin.Engagement.BL.Features.Staff
{
    public class GetStaffLastKnownUseDateRequestHandler : IRequestHandler<GetStaffLastKnownUseDateRequest>
    {
         private readonly IContext _entityContext;
        public GetStaffLastKnownUseDateRequestHandler(IContext context)
        {
            _entityContext = context;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            // An object of any other type becomes null through the as cast, so the typed overload
            // throws ArgumentNullException for it.
            return Handle(request as GetStaffLastKnownUseDateRequest);
        }

      public RequestResult Handle(GetStaffLastKnownUseDateRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            ValidateRequest(request);
            QueryDatabase(request);

            return RequestResult.CompleteSuccess;
        }

        private void ValidateRequest(GetStaffLastKnownUseDateRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            if (_entityContext.GetStaff(request.StaffGuid) == null)
                throw new ArgumentOutOfRangeException(nameof(request.StaffGuid), "Staff member not found.");
        }

        private void QueryDatabase(GetStaffLastKnownUseDateRequest request)
        {
            var dataRequest = new GetStaffLastKnownUseDateDataRequest
            {
                StaffGuid = request.StaffGuid,
                Action = request.Action,
                DateOfAction = request.LastKnownUseDate
            };
            _entityContext.DataContext.RequestSink.Handle(dataRequest);

            // The sink fills the data request in place, so these copies are the only way the
            // caller sees the looked-up values.
            request.Action = dataRequest.Action;
            request.LastKnownUseDate = dataRequest.DateOfAction;
        }
    }
}
