/*
 * Handles a bulk team assign or unassign. It first insists the connected database is a central
 * main office server, then checks that every staff guid exists. It then writes the change through
 * the data request sink, applies it to the loaded team entity, and optionally logs an admin
 * activity entry. Any failed check throws, so no update happens unless all checks pass.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Staff.TeamAssignment;
using System;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.Staff.TeamAssignment
{
    public class AssignUnAssignTeamsStaffRequestHandler : IRequestHandler<AssignUnAssignTeamsStaffRequest>
    {
        private readonly IContext _entityContext;
        private readonly IActivityLogger _adminActivityLog;

        public AssignUnAssignTeamsStaffRequestHandler(IContext entityContext, IActivityLogger adminActivityLog)
        {
            _entityContext = entityContext;
            _adminActivityLog = adminActivityLog;
        }

        public RequestResult Handle(object request)
        {
            // The as cast turns a request of any other type into null, which the typed overload
            // reports as MalformedRequest.
            return Handle(request as AssignUnAssignTeamsStaffRequest);
        }

        public RequestResult Handle(AssignUnAssignTeamsStaffRequest request)
        {
            if (request == null)
                return RequestResult.MalformedRequest;

            ValidateOfficeServer();
            ValidateRequest(request);
            ProcessUpdates(request);

            return RequestResult.Success;
        }

        private void ValidateRequest(AssignUnAssignTeamsStaffRequest request)
        {

            // Staff lookups go through Context.Instance, not the injected context.
            using (var context = Context.Instance)
            {
                // An empty list is rejected; duplicate guids are not checked.
                if (!request.StaffGuids.Any())
                {
                    throw new ArgumentException("Staff Id's missing.");
                }

                foreach (var staffGuid in request.StaffGuids)
                {
                    var existingStaff = context.GetStaff(staffGuid);
                    if (existingStaff == null)
                    {
                        throw new ArgumentException($"Invalid staff guid {staffGuid}.");
                    }

                }
            }
        }

        public virtual void ValidateOfficeServer()
        {
            // Both conditions are needed: the database must be central and a main office server
            // entry must match its SQL computer name, compared case-insensitively via ToUpper.
            bool isCentral = ((ISqlDataContext)_entityContext.DataContext).IsCentral;

            var mainServerEntry =
                _entityContext.GetAllOfficeServers().FirstOrDefault(
                    os =>
                        os.Main && os.ComputerName.ToUpper() == ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper());

            if (!isCentral || mainServerEntry == null)
            {
                throw new InvalidOperationException("The connected database must be on a Central Main Office Server");
            }
        }

        private void ProcessUpdates(AssignUnAssignTeamsStaffRequest request)
        {
            // The database is written before the in-memory team entity is updated, and logging
            // comes last.
            UpdateDatabase(request);
            UpdateEntity(request);

            if (request.LogActivity)
            {
                LogActivity(request);
            }
        }

        private void UpdateDatabase(AssignUnAssignTeamsStaffRequest request)
        {
            var dataRequest = new AssignUnAssignStaffToTeamDataRequest()
            {
                TeamId = request.TeamId,
                StaffIds = request.StaffGuids,
                IsAssigned = request.IsAssigned
            };

            _entityContext.DataContext.RequestSink.Handle(dataRequest);
        }

        private void UpdateEntity(AssignUnAssignTeamsStaffRequest request)
        {
            ITeamEntity ParentTeam = _entityContext.GetTeam(request.TeamId);

            ParentTeam.Handle(request);
        }

        private void LogActivity(AssignUnAssignTeamsStaffRequest request)
        {
            // The count is the size of the request's staff list, so three guids give "[3
            // Successfully assigned]", and the same text is used whatever IsAssigned is.
            var successLogEntry = string.Format("Bulk Assign Staff to Teams: [{0} Successfully assigned]", request.StaffGuids.Count);
            _adminActivityLog.Log(request.LoggedInStaffGuid, successLogEntry, "Success", "");
        }
    }
}
