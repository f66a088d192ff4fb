/*
 * Assigns every requested license type to every requested staff member, limited by the number of
 * seats each type still has free. Handle rejects a null request and returns early on empty input.
 * PrepareRequest then fills request.Result with the pairs that will and will not be assigned.
 * UpdateDatabase, UpdateEntity and LogActivity all read request.Result, so PrepareRequest must run
 * before them. Pairs a staff member already holds are dropped and appear in neither list.
 */
using System;
using System.Linq;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.Data.Commands.Staff.LicenseAssignment;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.BL.Features.License
{
	public class BulkAssignLicenseToStaffRequestHandler : IRequestHandler<BulkAssignLicenseToStaffRequest>
	{
        private readonly IContext _entityContext;
        private readonly IActivityLogger _adminActivityLog;


        public BulkAssignLicenseToStaffRequestHandler(IContext entityContext, IActivityLogger adminActivityLog)
		{
			_entityContext = entityContext;
            _adminActivityLog = adminActivityLog;
        }

		public RequestResult Handle(object request)
		{
			// A request of any other type becomes null through the cast and so returns Error.
			return Handle(request as BulkAssignLicenseToStaffRequest);
		}

		public RequestResult Handle(BulkAssignLicenseToStaffRequest request)
		{
			if (request == null)
				return RequestResult.Error;

			// An empty license or staff list counts as success, with nothing written and
			// request.Result left unset.
			if (!request.Licenses.Any() || !request.Staff.Any())
				return RequestResult.CompletedOk;

			PrepareRequest(request);

			UpdateDatabase(request);

			UpdateEntity(request);

			LogActivity(request);

			return RequestResult.CompletedOk;
		}

		private void PrepareRequest(BulkAssignLicenseToStaffRequest request)
		{
			var allreadyAssignedLicenses = _entityContext.GetAllLicenses()
																			.Where(l => l.Unassigned == false)
																			.Where(l => request.Licenses.Contains(l.LicenseType))
																			.ToList();

			// Free seats are the type's LicenseCount minus its assigned licenses of the requested
			// types, e.g. a count of 5 with 3 assigned leaves 2.
			var availableLicenses = _entityContext.GetAllLicenseTypes()
													.ToDictionary(lt => lt, lt => lt.LicenseCount - allreadyAssignedLicenses.Count(l => l.LicenseType == lt));

			// This is the cross product of types and staff, so 2 types and 3 staff give 6 pairs.
			var requestedLicensesForAllStaff = request.Licenses.SelectMany(lt => request.Staff.Select(s => (lt, s))).ToList();

			var requestedLicensesNotAlreadyAssignedToStaff = requestedLicensesForAllStaff
														.Where(rl => 
															!allreadyAssignedLicenses.Any(l => l.LicenseType == rl.Item1 && l.Staff.StaffGuid == rl.Item2))
														.ToList();

			// Within each type, pairs keep request order and only the first free-seat count of
			// them are taken. With 2 free seats and 3 unheld staff, the first two staff get the
			// license. A zero or negative count takes none.
			var licensesWhichWillBeAssigned = requestedLicensesNotAlreadyAssignedToStaff
												.GroupBy(rl => rl.Item1)
												.ToDictionary(glt => glt.Key, glt => glt.Select(rl => rl).Take(availableLicenses[glt.Key])).SelectMany(dlt => dlt.Value).ToList();

			// These are the unheld pairs that fell beyond a type's cap.
			request.Result.StaffLicensesNotAssigned = requestedLicensesNotAlreadyAssignedToStaff.Where(rl => licensesWhichWillBeAssigned.Any(l => l.Item1 == rl.Item1 && l.Item2 == rl.Item2)==false).ToList();
			request.Result.StaffLicensesAssigned = licensesWhichWillBeAssigned;
		}

		private void UpdateDatabase(BulkAssignLicenseToStaffRequest request)
		{
			_entityContext.DataContext.RequestSink.Handle(new AssignLicenseToStaffDataRequest
			{
				Licenses = request.Result.StaffLicensesAssigned.Select(rl => (rl.Item1.LicenseGuid, rl.Item2)).ToList()
			});
		}

		private void UpdateEntity(BulkAssignLicenseToStaffRequest request)
		{
			// Each distinct assigned license type updates itself once, and the cached licenses are
			// cleared afterwards.
			foreach (var licenseType in request.Result.StaffLicensesAssigned.Select(rl => rl.Item1).Distinct())
				licenseType.Handle(request);
            _entityContext.ClearCachedLicenses();
		}

        private void LogActivity(BulkAssignLicenseToStaffRequest request)
        {
            // This writes at most two log entries, one for each non-empty list.
            if (request.Result.StaffLicensesAssigned.Any())
            {
                var logMsg = string.Format("{0} {1}", "Bulk Assign License", $"[{request.Result.StaffLicensesAssigned.Count} Successfully assigned]");
                _adminActivityLog.Log(request.LoggedInStaffGuid, logMsg, "Success", "");
            }
            if (request.Result.StaffLicensesNotAssigned.Any())
            {
                var logMsg = string.Format("{0} {1}", "Bulk Assign License", $"[{request.Result.StaffLicensesNotAssigned.Count} Were not assigned]");
                var additionalReasons = Resources.BULK_EDIT_MSG_LICENSE_REASON_SKIPPED;
                _adminActivityLog.Log(request.LoggedInStaffGuid, logMsg, "Skipped", additionalReasons);
            }
        }
    }
}
