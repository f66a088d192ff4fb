using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Entities.Staff;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.Data.Commands.Staff.LicenseAssignment;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.CommonLibrary.Infrastructure.Requests;


namespace Galdalin.Engagement.BL.Features.License
{
    /// <summary>
    /// Carries one bulk unassign: the pairs to remove in, and the split of what was and was not
    /// removed out.
    /// </summary>
    public class BulkUnassignLicenseFromStaffRequest
    { 
        // input 
        private List<(ILicenseTypeEntity LT, StaffGuid BS)> _staffLicenses;         //LicenseGuids and Staff
        private StaffGuid _loggedInStaffGuid;

        /// <summary>
        /// Created once in the constructor and never replaced, so Result is never null, though its
        /// two lists stay null until PrepareRequest runs.
        /// </summary>
        private readonly UnassignLicenseFromStaffRequestResult _result;              //Output

        public BulkUnassignLicenseFromStaffRequest()
        {
            _result = new UnassignLicenseFromStaffRequestResult();
        }
        
        public List<(ILicenseTypeEntity LT, StaffGuid BS)> StaffLicenses
        {
            get => _staffLicenses;
            set => _staffLicenses = value;
        }

        public StaffGuid LoggedInStaffGuid
        {
            get => _loggedInStaffGuid;
            set => _loggedInStaffGuid = value;
        }

        public UnassignLicenseFromStaffRequestResult Result
        {
            get => _result;
        }

        public class UnassignLicenseFromStaffRequestResult
        {
            private List<(ILicenseTypeEntity LT, StaffGuid BS)> _staffLicensesUnassigned;
            private List<(ILicenseTypeEntity LT, StaffGuid BS)> _staffLicensesNotUnassigned;

            public List<(ILicenseTypeEntity LT, StaffGuid BS)> StaffLicensesUnassigned
            {
                get => _staffLicensesUnassigned;
                set => _staffLicensesUnassigned = value; 
            }

            public List<(ILicenseTypeEntity LT, StaffGuid BS)> StaffLicensesNotUnassigned
            {
                get => _staffLicensesNotUnassigned;
                set => _staffLicensesNotUnassigned = value;
            }
        }
    }

    public class BulkUnassignLicenseFromStaffRequestHandler : IRequestHandler<BulkUnassignLicenseFromStaffRequest>
    {
        private readonly IContext _entityContext;
        private readonly IActivityLogger _adminActivityLog;


        public BulkUnassignLicenseFromStaffRequestHandler(IContext entityContext, IActivityLogger adminActivityLog)
        {
            _entityContext = entityContext;
            _adminActivityLog = adminActivityLog;
        }

        public RequestResult Handle(object request)
        {
            // A request of another type becomes null here and is reported as NotHandled.
            return Handle(request as BulkUnassignLicenseFromStaffRequest);
        }
        public RequestResult Handle(BulkUnassignLicenseFromStaffRequest request)
        {
            if (request == null)
                return RequestResult.NotHandled;

            // Must run first: the emptiness check, database update and logging all read the lists
            // it fills.
            PrepareRequest(request);

            //Nothing to unassign
            if (!request.Result.StaffLicensesUnassigned.Any())
            {
                LogActivity(request); //Log the attempted/skipped unassigned licenses 
                return RequestResult.Handled;
            }

            UpdateDatabaseStaffLicense(request);
            UpdateEntity(request);
            LogActivity(request); //Log the unassigned and skipped licenses
            return RequestResult.Handled;
        }


        /// <summary>
        /// StaffLicenses must not be null. Pairs matching a held-back pair on both license and
        /// staff are excluded, so a duplicate of a held-back pair is excluded too.
        /// </summary>
        public virtual void PrepareRequest(BulkUnassignLicenseFromStaffRequest request)
        {
            //Workpaper Management licenses are skipped
            request.Result.StaffLicensesNotUnassigned = request.StaffLicenses.Where(lt => lt.LT.LicenseGuid == LicenseTypeGuidConstants.WorkpaperManagement).ToList();

            //Compared Licenses that are going to get Unassigned
            request.Result.StaffLicensesUnassigned = request.StaffLicenses
                .Where(bs => !request.Result.StaffLicensesNotUnassigned
                    .Any(nbs => nbs.LT == bs.LT && nbs.BS == bs.BS)).ToList();
        }

        public virtual void LogActivity(BulkUnassignLicenseFromStaffRequest request)
        {
            if (request.Result.StaffLicensesUnassigned.Any())
            {
                // With 3 pairs removed this reads "[3 Successfully unassigned]"; a count is
                // logged, not which staff.
                var message = string.Format($"Bulk Unassign License: [{request.Result.StaffLicensesUnassigned.Count} Successfully unassigned]");
                _adminActivityLog.Log(request.LoggedInStaffGuid, message, "Success", "");
            }

            // Logged separately so one run can produce both a Success and a Skipped entry.
            if (request.Result.StaffLicensesNotUnassigned.Any())
            {
                var message = string.Format($"Bulk Unassign License: [{request.Result.StaffLicensesNotUnassigned.Count} Were not unassigned]");
                var message2 = Resources.UNASSIGN_LICENSE_REASON_SKIPPED_WM;
                _adminActivityLog.Log(request.LoggedInStaffGuid, message, "Skipped", message2);
            }
        }

        /// <summary>
        /// Only the license guid goes to the data layer, paired with each staff guid.
        /// </summary>
        public virtual void UpdateDatabaseStaffLicense(BulkUnassignLicenseFromStaffRequest request)
        {
            var dataRequest = new UnassignLicenseFromStaffDataRequest()
            {
                StaffLicenses = request.Result.StaffLicensesUnassigned.Select(bs => (bs.LT.LicenseGuid, bs.BS)).ToList()
            };

            _entityContext.DataContext.RequestSink.Handle(dataRequest);
        }

        public virtual void UpdateEntity(BulkUnassignLicenseFromStaffRequest request)
        {
            // Each license type is handled once, however many staff it was removed from, and gets
            // the whole request.
            foreach (var staffLicensesTobeUnassigned in request.Result.StaffLicensesUnassigned.Select(bs => bs.LT).Distinct())
            {
                staffLicensesTobeUnassigned.Handle(request);
            }

            // Cleared after the entity updates, so later reads rebuild the license data.
            _entityContext.ClearCachedLicenses();
        }
    }
}
