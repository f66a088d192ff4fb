/*
 * Removes a batch of binder-team assignments, skipping pairs that would leave a binder with no
 * team or staff assignment unless the logged-in staff member can be assigned to it directly. The
 * request is validated, then PrepareRequest sorts the pairs into removed and skipped and picks
 * binders for direct staff assignment, storing all three on request.Result. When any pair remains
 * to remove, a bulk lock over the request's binders covers the staff insert, the team removal, the
 * in-memory update and logging, in that order. The BinderTeam and BinderStaff caches are emptied
 * at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.BL.Locks;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Caches;
using Galdalin.Engagement.Data.Commands.Binder.StaffAssignment;
using Galdalin.Engagement.Data.Commands.Binder.TeamAssignment;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Binder.TeamAssignment
{
    public class UnassignBinderTeamsRequestHandler : IRequestHandler<UnassignBinderTeamsRequest>
    {
        private readonly IContext _entityContext;
        private readonly IActivityLogger _adminActivityLog;

        public UnassignBinderTeamsRequestHandler(IContext entityContext,
            IActivityLogger adminActivityLog)
        {
            _entityContext = entityContext;
            _adminActivityLog = adminActivityLog;
        }

        public RequestResult Handle(object request)
        {
            // A request of another type becomes null through as, so it returns Failed rather than
            // throwing.
            return Handle(request as UnassignBinderTeamsRequest);
        }

        public RequestResult Handle(UnassignBinderTeamsRequest request)
        {
            if (request == null)
                return RequestResult.Failed;

            // Invalid input throws ArgumentException instead of returning Failed.
            ValidateRequest(request);
            PrepareRequest(request);

            // When every pair is skipped or none were given, no lock is taken and only the skipped
            // entry can be logged.
            var nothingToAssign = !request.Result.BinderTeamsUnassigned.Any();
            if (nothingToAssign)
            {
                LogActivity(request);
                return RequestResult.Succeeded;
            }

            // The lock covers every binder named in the request, skipped ones included, and is
            // released when the using block disposes it.
            using (var binderLock = GetBulkBinderLock(request))
            {
                // A failed lock returns before any database change and without logging; the flag
                // lets the caller tell this failure apart.
                request.BinderLockFailed = !binderLock.BinderLocksSuccessful;
                if (request.BinderLockFailed)
                    return RequestResult.Failed;

                UpdateDatabaseBinderStaff(request);
                UpdateDatabaseBinderTeam(request);
                UpdateEntity(request);
                
                LogActivity(request);
            }

            return RequestResult.Succeeded;
        }

        private void PrepareRequest(UnassignBinderTeamsRequest request)
        {
            // Binder teams are loaded first so Key.Teams below reflects stored assignments.
            _entityContext.DataContext.EagerLoadBinderTeam();

            // Keeps only binders whose current team count is not above the number of pairs naming
            // them. Example: binder B with teams T1 and T2 and pairs (B,T1),(B,T2) gives 2 <= 2
            // and is kept; the single pair (B,T1) gives 2 <= 1, so B is dropped and its pair is
            // removed without further checks.
            var groupedBinderTeamsToUnassign = request.BinderTeams
                .GroupBy(bt => bt.Item1, bt => bt.Item2)
                .Where(teamsBeingUnassigned => teamsBeingUnassigned.Key.Teams.Count <= teamsBeingUnassigned.Count())
                .ToList();
            
            // We are updating binder staff
            _entityContext.DataContext.BinderStaff.Clear();
            // Staff are reloaded only for the kept binders, so Key.Staff reflects their current
            // staff assignments.
            _entityContext.DataContext.EagerLoadBinderStaff(groupedBinderTeamsToUnassign
                .Select(bt => bt.Key)
                .Select(b => b.BinderGuid)
                .ToList());
            
            // find binders on which no assignment would remain once these teams are unassigned
            var groupedTeamsNotDeassigned = groupedBinderTeamsToUnassign
                .Where(teamsBeingUnassigned => !teamsBeingUnassigned.Key.Staff.Any())
                .ToList();
            var loggedInStaff = _entityContext.GetStaff(request.LoggedInStaffGuid);

            // Among kept binders that have no staff, those where some team being removed lacks the
            // logged-in staff member are skipped; one pair per binder is recorded, built from the
            // group's first team.
            request.Result.BinderTeamsNotUnassigned = groupedTeamsNotDeassigned
                .Where(teamsBeingUnassigned => teamsBeingUnassigned.Any(t => !t.Staff.Contains(loggedInStaff)))
                .Select(bt => (bt.Key, bt.First())).ToList();
            
            // Example: B holds only T1, has no staff, and the request has (B,T1); if the logged-in
            // member is in T1, B lands here and the pair is removed, otherwise the pair is
            // skipped. A binder can appear in both lists.
            request.Result.BinderCurrentStaffIndividuallyAssigned = groupedTeamsNotDeassigned
                .Where(teamsBeingUnassigned => teamsBeingUnassigned.Any(t => t.Staff.Contains(loggedInStaff)))
                .Select(bt => bt.Key).ToList();

            // A request pair is removed unless it matches a recorded skipped pair on both binder
            // and team.
            request.Result.BinderTeamsUnassigned = request.BinderTeams
                .Where(bt => !request.Result.BinderTeamsNotUnassigned.Any(nbt => nbt.Item1 == bt.Item1 && nbt.Item2 == bt.Item2))
                .ToList();
        }

        private BulkBinderLock GetBulkBinderLock(UnassignBinderTeamsRequest request)
        {
            var binders = request.BinderTeams.Select(bt => bt.Item1).Distinct();
            
            var loggedInStaff = _entityContext.GetStaff(request.LoggedInStaffGuid);
            // The lock owner text is the staff member's first and last name joined by a space.
            var loggedinEmployeeID = $"{loggedInStaff.FirstName} {loggedInStaff.LastName}";
            
            return new BulkBinderLock(
                DataContext.SingletonSqlComputerName,
                binders,
                loggedinEmployeeID);
        }

        private void LogActivity(UnassignBinderTeamsRequest request)
        {
            // Counts are of binder-team pairs, not of binders.
            if (request.Result.BinderTeamsUnassigned.Any())
            {
                var message = $"Bulk Unassign Teams: [{request.Result.BinderTeamsUnassigned.Count } Successfully unassigned]";
                _adminActivityLog.Log(request.LoggedInStaffGuid, message, "Success");
            }

            if (request.Result.BinderTeamsNotUnassigned.Any())
            {
                var message = $"Bulk Unassign Teams: [{request.Result.BinderTeamsNotUnassigned.Count } Were not unassigned]";
                // All skipped pairs share this one reason text.
                var details = Resources.UNASSIGN_REASON_NO_ASSIGNMENTS_WOULD_REMAIN;

                _adminActivityLog.Log(request.LoggedInStaffGuid, message, "Skipped", details);
            }
        }

        private void ValidateRequest(UnassignBinderTeamsRequest request)
        {
            var validationResults = new List<ValidationResult>();
            // Passing true checks every annotated property; failures are joined with CRLF into the
            // exception message.
            var valid = Validator.TryValidateObject(request, new ValidationContext(request), validationResults, true);
            if (!valid)
                throw new ArgumentException(string.Join("\r\n", validationResults));
        }
        
        private void UpdateDatabaseBinderStaff(UnassignBinderTeamsRequest request)
        {
            var individuallyAssigned = request.Result.BinderCurrentStaffIndividuallyAssigned.Any();
            if (individuallyAssigned)
            {
                // Each chosen binder gets one pair of its guid and the logged-in staff guid.
                var assignBinderStaff = new AssignBinderStaffDataRequest
                {
                    BinderStaff = request.Result.BinderCurrentStaffIndividuallyAssigned
                        .Select(b => (b.BinderGuid, request.LoggedInStaffGuid)).ToList()
                };
                
                _entityContext.DataContext.RequestSink.Handle(assignBinderStaff);
            }
        }

        private void UpdateDatabaseBinderTeam(UnassignBinderTeamsRequest request)
        {
            if (request.Result.BinderTeamsUnassigned.Any())
            {
                var unassignBinderTeams = new UnassignBinderTeamsDataRequest
                {
                    BinderTeams = request.Result.BinderTeamsUnassigned.Select(bt => (bt.Item1.BinderGuid, bt.Item2.TeamGuid)).ToList()
                };
                _entityContext.DataContext.RequestSink.Handle(unassignBinderTeams);
            }
        }

        private void UpdateEntity(UnassignBinderTeamsRequest request)
        {
            // Each distinct binder from the request, skipped ones included, applies the request to
            // itself.
            foreach (var binder in request.BinderTeams.Select(bt => bt.Item1).Distinct())
                binder.Handle(request);
            // Both caches are emptied so later reads through this context do not see the sets
            // loaded before the change.
            _entityContext.DataContext.BinderTeam.Clear();
            _entityContext.DataContext.BinderStaff.Clear();
        }
    }
}
