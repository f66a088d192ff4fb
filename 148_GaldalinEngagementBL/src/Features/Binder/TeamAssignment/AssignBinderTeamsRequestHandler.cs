/*
 * Assigns every listed team to every binder in the request. Handle validates the request and may
 * lock all binders first. It then writes the binder and team guids to the database through the
 * data request sink, lets each binder entity handle the request, clears the context's BinderTeam
 * collection and, if asked, logs an admin entry. Failed validation throws instead of returning a
 * result, while a null request or a failed lock returns BadParameter.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.Binder.TeamAssignment
{
    public class AssignBinderTeamsRequestHandler : IRequestHandler<AssignBinderTeamsRequest>
    {
        private readonly IActivityLogger _adminActivityLog;
        private readonly IContext _entityContext;

        public AssignBinderTeamsRequestHandler(IContext entityContext, IActivityLogger adminActivityLog)
        {
            _entityContext = entityContext;
            _adminActivityLog = adminActivityLog;
        }

        public RequestResult Handle(object request)
        {
            // A request of any other type becomes null through the as cast and so gets
            // BadParameter.
            return Handle(request as AssignBinderTeamsRequest);
        }

        public RequestResult Handle(AssignBinderTeamsRequest request)
        {
            if (request == null)
            {
                return RequestResult.BadParameter;
            }

            // Validation runs before the empty check, so an unknown team guid or a failed
            // annotation throws even when no binders are given.
            ValidateRequest(request);

            // With no binders or no teams there is nothing to pair, so the call succeeds without
            // touching the database, entities or log.
            if (!request.Binders.Any() || !request.TeamGuids.Any())
            {
                return RequestResult.Ok;
            }

            if (request.LockBinder)
            {
                // The lock is disposed only when this block ends, after the updates have run, so
                // the binders stay locked for the whole write.
                using (var bulkBinderLock = GetBulkBinderLock(request))
                {
                    // The flag is written back onto the request so the caller can tell a lock
                    // failure from the null-request BadParameter.
                    request.BinderLockFailed = !bulkBinderLock.BinderLocksSuccessful;
                    if (request.BinderLockFailed)
                    {
                        return RequestResult.BadParameter;
                    }

                    ProcessUpdates(request);
                    return RequestResult.Ok;
                }
            }

            ProcessUpdates(request);
            return RequestResult.Ok;
        }

        private void ValidateRequest(AssignBinderTeamsRequest request)
        {
            // Team guids are checked against Context.Instance rather than the injected context.
            using (var context = Context.Instance)
            {
                foreach (TeamGuid guid in request.TeamGuids)
                {
                    if (context.GetTeam(guid) == null)
                    {
                        throw new Exception($"Invalid team guid {guid}.");
                    }
                }
            }

            var results = new System.Collections.Generic.List<ValidationResult>();
            // validateAllProperties makes the validator check every annotated property, not only
            // Required ones.
            var valid = Validator.TryValidateObject(request,
                            new ValidationContext(request), results, validateAllProperties: true);
            if (!valid)
            {
                throw new ArgumentException(string.Join("\r\n", results));
            }
        }

        private BulkBinderLock GetBulkBinderLock(AssignBinderTeamsRequest request)
        {
            var staff = _entityContext.GetStaff(request.LoggedInStaffGuid);
            // The lock records the acting staff member's first and last name.
            var lockingStaffName = $"{staff.FirstName} {staff.LastName}";

            return new BulkBinderLock(Data.DataContext.SingletonSqlComputerName, request.Binders, lockingStaffName,
                31, 0);
        }
        
        private void UpdateDatabase(AssignBinderTeamsRequest request)
        {
            var dataRequest = new Engagement.Data.Commands.Binder.TeamAssignment.AssignBinderTeamsDataRequest
            {
                BinderGuids = request.Binders.Select(b => b.BinderGuid).ToList(),
                TeamGuids = request.TeamGuids
            };

            _entityContext.DataContext.RequestSink.Handle(dataRequest);
        }

        private void UpdateEntity(AssignBinderTeamsRequest request)
        {
            foreach (var binder in request.Binders)
            {
                binder.Handle(request);
            }

            // This runs only after every binder has handled the request.
            _entityContext.DataContext.BinderTeam.Clear();
        }

        private void LogActivity(AssignBinderTeamsRequest request)
        {
            // The count is teams times binders, so 2 teams and 3 binders log "6 Successfully
            // assigned".
            string logString = $"Bulk Assign Teams: [{request.TeamGuids.Count * request.Binders.Count} Successfully assigned]";
            _adminActivityLog.Log(request.LoggedInStaffGuid, logString, "Success", "");
        }

        private void ProcessUpdates(AssignBinderTeamsRequest request)
        {
            // The database is updated first and the in-memory binders second, and the log is
            // written only after both.
            UpdateDatabase(request);
            UpdateEntity(request);
            if (request.LogActivity)
            {
                LogActivity(request);
            }
        }
    }
}
