using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Caches;
using Galdalin.Engagement.Data.Commands.Binder.StaffAssignment;

namespace Galdalin.Engagement.BL.Features.Binder.StaffAssignment
{
    public class UnassignBinderStaffRequestHandler : IRequestHandler<UnassignBinderStaffRequest>
    {
        private readonly IContext _entityContext;
        private readonly IActivityLogger _adminActivityLog;

        public UnassignBinderStaffRequestHandler(IContext entityContext, IActivityLogger adminActivityLog)
        {
            _entityContext = entityContext;
            _adminActivityLog = adminActivityLog;
        }

        public RequestResult Handle(object request)
        {
            // A request of any other type becomes null through the cast and gets
            // RequestResult.Error.
            return Handle(request as UnassignBinderStaffRequest);
        }

        public RequestResult Handle(UnassignBinderStaffRequest request)
        {
            // Check the request is valid.
            if (request == null)
            {
                return RequestResult.Error;
            }

            // Validate the request and throw if invalid.
            ValidateRequest(request);

            // Prepare the request for action
            PrepareRequest(request);

            // Should be some staff to unassign otherwise return success with a log message.
            if (request.Result.BinderStaffUnassigned.Any() == false)
            {
                // When everything was held back, no lock is taken and nothing is changed, but the
                // skipped binders are still logged.
                LogActivity(request);  // To log the "Not assigned" items.
                return RequestResult.Success;
            }

            // Lock all required binders. 
            using var binderLock = GetBulkBinderLock(request);

            // The lock failed so return an error.
            request.BinderLockFailed = !binderLock.BinderLocksSuccessful;
            // This returns before the database is touched, so a failed lock leaves every
            // assignment in place. The using declaration releases the lock on every path out of
            // Handle.
            if (request.BinderLockFailed)
            {
                return RequestResult.Error;
            }

            // Remove the staff assignments from the database.
            UpdateDatabaseBinderStaff(request);

            // Update the Binder entity to show the new staff list.
            UpdateEntity(request);

            // Log the activity so there is something written to the log.
            LogActivity(request);

            return RequestResult.Success;
        }

        private void ValidateRequest(UnassignBinderStaffRequest request)
        {
            var validationTests = new List<ValidationResult>();
            if (!Validator.TryValidateObject(request, new ValidationContext(request, null, null), validationTests, true))
            {
                // Invalid requests throw rather than returning RequestResult.Error, with one
                // validation message per line.
                throw new ArgumentException(string.Join("\r\n", validationTests));
            }
        }

        public virtual void PrepareRequest(UnassignBinderStaffRequest request)
        {
            // Ensure Teams are eagerly loaded.
            _entityContext.DataContext.EagerLoadBinderTeam();

            // There may be multiple staff members per binder. so group them.
            var GroupedRequestsPerBinder = request.BinderStaff.GroupBy(bs => bs.Binder, bs => bs.Staff);

            // Keep only the binders that have no teams.
            var staffBeingUnassigned =
                        GroupedRequestsPerBinder.Where(group =>
                            !group.Key.Teams.Any()).ToList();

            // Ensure the staff of those binders are eagerly loaded.
            _entityContext.DataContext.EagerLoadBinderStaff(staffBeingUnassigned.Select(bs => bs.Key.BinderGuid).ToList());

            // Binders that would be left without any staff keep one of them.
            var removeStaffFromThisManyBinders = staffBeingUnassigned.Where(group =>
                        group.Key.Staff.Count <= group.Count()).ToList();

            // Binders with no teams, where the request names as many staff as the binder holds or
            // more, keep the first requested staff member so the binder is not left unstaffed.
            // Binders with teams never reach this test.
            request.Result.BinderStaffNotUnassigned =
                removeStaffFromThisManyBinders.Select(bs => (bs.Key, bs.First())).ToList();

            // Everything not held back above is removed, including every requested pair on binders
            // that have teams. Pairs are matched by comparing Binder and Staff with ==.
            request.Result.BinderStaffUnassigned = request.BinderStaff.Where(bs =>
                            !request.Result.BinderStaffNotUnassigned.Any(nbs => nbs.Item1 == bs.Binder && nbs.Item2 == bs.Staff)).ToList();
        }

        /// <summary>
        /// Every binder named in the request is locked, including binders where nothing ends up
        /// being removed.
        /// </summary>
        public virtual BulkBinderLock GetBulkBinderLock(UnassignBinderStaffRequest request)
        {
            // Fetch a unique list of binders to be locked.
            var binders = request.BinderStaff.Select(bs => bs.Binder).Distinct();
            
            // Computer name of the system we are on.
            var computerName = DataContext.SingletonSqlComputerName;

            // Staff name (First + Last)
            var loggedInStaff = _entityContext.GetStaff(request.LoggedInStaffGuid);
            // The lock holder is recorded by display name, not by staff id.
            var staffName = loggedInStaff.FirstName + " " + loggedInStaff.LastName;
            
            // Command
            var command = 31;

            // Timeout
            var seconds = 0;

            var binderLock = new BulkBinderLock(computerName, binders, staffName, command, seconds);

            return binderLock;
        }

        public virtual void LogActivity(UnassignBinderStaffRequest request)
        {
            // Log the records that were unassigned.
            if (request.Result.BinderStaffUnassigned.Any())
            {
                // Prepare a detailed log message.
                var logMessage = $"Bulk Unassign Staff: [{request.Result.BinderStaffUnassigned.Count} Successfully unassigned]";
                
                // Log the successful update
                _adminActivityLog.Log(request.LoggedInStaffGuid, logMessage, "Success", "");
            }

            // Should some records have been skipped that failed to meet a validation rule. 
            if (request.Result.BinderStaffNotUnassigned.Any())
            {
                // Prepare a detailed log message.
                var logMessage = $"Bulk Unassign Staff: [{request.Result.BinderStaffNotUnassigned.Count} Were not unassigned]";
                // Every skipped binder is held back for the same reason, so one shared detail
                // message covers them all.
                var detailedLogMessage = Resources.UNASSIGN_REASON_NO_ASSIGNMENTS_WOULD_REMAIN;
                
                // Log the skipped records
                _adminActivityLog.Log(request.LoggedInStaffGuid, logMessage, "Skipped", detailedLogMessage);
            }
        }

        public virtual void UpdateDatabaseBinderStaff(UnassignBinderStaffRequest request)
        {
            var dataApiRequest = new UnassignBinderStaffDataRequest()
            {
                BinderStaff = request.Result.BinderStaffUnassigned.Select(bs => (bs.Item1.BinderGuid, bs.Item2.StaffGuid)).ToList()
            };
            // Only the pairs left after PrepareRequest are sent, so held-back staff stay assigned
            // in the database.
            _entityContext.DataContext.RequestSink.Handle(dataApiRequest);
        }

        /// <summary>
        /// This runs after the database update so the cleared binders and caches reload the new
        /// staff list instead of the old one.
        /// </summary>
        public virtual void UpdateEntity(UnassignBinderStaffRequest request)
        {
            // Clear the Binder entity Teams to match the database .
            foreach (var binder in request.Result.BinderStaffUnassigned.Select(bs => bs.Item1).Distinct())
            {
                binder.Reset();
            }

            // These caches are cleared whole, not just for the affected binders.
            _entityContext.DataContext.BinderTeam.Clear();
            _entityContext.DataContext.BinderStaff.Clear();
        }

    }
}
