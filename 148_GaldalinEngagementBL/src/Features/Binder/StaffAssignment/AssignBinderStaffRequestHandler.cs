/*
 * Assigns every requested staff member to every requested binder. Handle validates the request,
 * returns early when either list is empty, and can hold a bulk lock on the binders while updating.
 * The update writes the binder/staff pairs through the data request sink, then lets each binder
 * entity apply the request, clears DataContext.BinderStaff, and can log the activity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.Data.Commands.Binder.StaffAssignment;
using Galdalin.Engagement.Data.Interfaces;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Data;

namespace Galdalin.Engagement.BL.Features.Binder.StaffAssignment
{
    public class AssignBinderStaffRequestHandler : IRequestHandler<AssignBinderStaffRequest>, IRequestHandler
    {
        private readonly IContext _entityContext;
        private readonly IActivityLogger _adminActivityLog;

        public AssignBinderStaffRequestHandler(IContext entityContext, IActivityLogger adminActivityLog)
        {
            _entityContext = entityContext;
            _adminActivityLog = adminActivityLog;
        }

        public RequestResult Handle(object request)
        {
            // A request of any other type casts to null, which the typed overload returns as
            // NotHandled.
            return Handle(request as AssignBinderStaffRequest);
        }

        public RequestResult Handle(AssignBinderStaffRequest request)
        {
            if (request == null)
                return RequestResult.NotHandled;

            // Validation runs before the empty-list check, so an unknown staff guid throws even
            // when Binders is empty.
            ValidateRequest(request);

            // An empty list means nothing is written, locked or logged, but the result is still
            // Handled.
            if (!request.Binders.Any() || !request.Staff.Any())
                return RequestResult.Handled;

            if (request.LockBinder)
            {
                using (var bulkBinderLock = GetBulkBinderLock(request))
                {
                    // Records the lock outcome on the request, so a NotHandled result here can be
                    // told apart from one caused by a null request.
                    request.BinderLockFailed = !bulkBinderLock.BinderLocksSuccessful;

                    if (!bulkBinderLock.BinderLocksSuccessful)
                        return RequestResult.NotHandled;

                    ProcessUpdates(request);
                    return RequestResult.Handled;
                }
            }

            ProcessUpdates(request);
            return RequestResult.Handled;
        }

        private void ValidateRequest(AssignBinderStaffRequest request)
        {
            // Staff guids are checked first, so an unknown guid throws before any data annotation
            // errors are reported.
            using (var context = Context.Instance)
            {
                // Make sure the staff are valid.
                foreach (var staffGuid in request.Staff)
                {
                    if (context.GetStaff(staffGuid) == null)
                        throw new Exception($"Invalid staff guid {staffGuid}.");
                }
            }

            var results = new List<ValidationResult>();
            // Passing true checks every validation attribute, not just Required ones. Each failure
            // goes on its own line of the ArgumentException message.
            var isValid = Validator.TryValidateObject(request, new ValidationContext(request), results, true);

            if (!isValid)
                throw new ArgumentException(string.Join(Environment.NewLine, results));
        }

        private BulkBinderLock GetBulkBinderLock(AssignBinderStaffRequest request)
        {
            var loggedInStaffMember = _entityContext.GetStaff(request.LoggedInStaffGuid);
            var loggedInStaffFullname = $"{loggedInStaffMember.FirstName} {loggedInStaffMember.LastName}";
            // The lock is taken for all binders at once, under the logged-in staff member's "First
            // Last" name.
            var bulkBinderLock = new BulkBinderLock(DataContext.SingletonSqlComputerName, request.Binders, loggedInStaffFullname);

            return bulkBinderLock;
        }

        private void UpdateDatabase(AssignBinderStaffRequest request)
        {
            // Builds the cross product of binders and staff. For example, 2 binders and 3 staff
            // give 6 (BinderGuid, StaffGuid) pairs.
            var dataRequest = new AssignBinderStaffDataRequest
            {
                BinderStaff = request.Binders
                                     .SelectMany(b => request.Staff
                                                              .Select(s => (BinderGuid: b.BinderGuid, StaffGuid: s)))
                                     .ToList()
            };

            _entityContext.DataContext.RequestSink.Handle(dataRequest);
        }

        private void UpdateEntity(AssignBinderStaffRequest request)
        {
            foreach (var binder in request.Binders)
                binder.Handle(request);

            using (var dataContext = DataContext.Instance)
            {
                dataContext.BinderStaff.Clear();
            }
        }

        private void LogActivity(AssignBinderStaffRequest request)
        {
            // The count is the product of the two list sizes, so 3 staff and 2 binders log "6
            // Successfully assigned".
            var activity = $"Bulk Assign Staff: [{request.Staff.Count * request.Binders.Count} Successfully assigned]";
            _adminActivityLog.Log(request.LoggedInStaffGuid, activity, "Success");
        }

        private void ProcessUpdates(AssignBinderStaffRequest request)
        {
            // The database write comes first, then the entity updates, then the optional log.
            UpdateDatabase(request);
            UpdateEntity(request);

            if (request.LogActivity)
                LogActivity(request);
        }
    }
}
