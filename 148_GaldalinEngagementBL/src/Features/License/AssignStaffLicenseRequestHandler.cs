/*
 * Validates a request to give one staff member a set of license types, then carries it out by
 * forwarding a bulk assignment request. The typed Handle runs ValidateRequest and then
 * AssignEngagementLicense, so nothing is forwarded unless every check passes. Validation requires
 * the request to be flagged central and the connected SQL server to match a main office server,
 * the staff member to exist, and every requested license type the staff member does not already
 * hold to have a free seat. Assignment resolves each guid to its license type through the injected
 * context and sends a single-staff BulkAssignLicenseToStaffRequest to the context's request sink.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.License
{
    public class AssignStaffLicenseRequestHandler : IRequestHandler<AssignStaffLicenseRequest>
    {
        private readonly IContext _entityContext;

        public AssignStaffLicenseRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// Untyped entry point: the as-cast gives null for any other request type, which the typed
        /// overload then rejects with ArgumentNullException.
        /// </summary>
        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            return Handle(request as AssignStaffLicenseRequest);
        }

        public RequestResult Handle(AssignStaffLicenseRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            ValidateRequest(request);
            AssignEngagementLicense(request);

            return RequestResult.Done;
        }

        private void AssignEngagementLicense(AssignStaffLicenseRequest request)
        {
            // Each guid is looked up separately, so a guid listed twice becomes two entries in the
            // list.
            var licenses = new List<ILicenseTypeEntity>();
            foreach (LicenseGuid licenseGuid in request.LicenseGuids)
            {
                ILicenseTypeEntity type = _entityContext.GetLicenseType(licenseGuid);
                licenses.Add(type);
            }

            // The bulk request carries a one-element staff list and the logged-in staff guid from
            // the incoming request.
            var bulkAssignLicenseToStaffRequest = new BulkAssignLicenseToStaffRequest()
                                            {
                                                LoggedInStaffGuid = request.LoggedinStaffGuid,
                                                Staff = new List<StaffGuid> { request.StaffGuid },
                                                Licenses = licenses
                                            };

            _entityContext.RequestSink.Handle(bulkAssignLicenseToStaffRequest);
        }
        
        private void ValidateRequest(AssignStaffLicenseRequest request)
        {
            // Finds a main office server whose computer name equals the data context's SQL
            // computer name, compared case-insensitively by upper-casing both sides.
            IOfficeServerEntity officeServer = _entityContext.GetAllOfficeServers().FirstOrDefault(os => os.Main && os.ComputerName.ToUpper() == ((ISqlDataContext)(object)_entityContext.DataContext).SqlComputerName.ToUpper());
            if (!request.IsCentral || officeServer == null)
            {
                throw new InvalidOperationException("The connected database must be on a Central Main Office Server");
            }

            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (_entityContext.GetStaff(request.StaffGuid) == null)
            {
                throw new ArgumentException("Staff does not exist", "StaffGuid");
            }
           
            // Guids of license types this staff member currently holds, ignoring records marked
            // unassigned; only requested types outside this set need a free seat, so asking again
            // for a held license passes.
            List<LicenseGuid> licenses = _entityContext.GetAllLicenses().Where(l => !l.Unassigned).Where(l => l.Staff.StaffGuid == request.StaffGuid).Select(l => l.LicenseType.LicenseGuid).ToList();
            foreach (var license in request.LicenseGuids.Where(l => !licenses.Exists(g => g == l)).ToList())
            {
                ILicenseTypeEntity wmLicenseType = _entityContext.GetLicenseType(license);
                // A type whose total count is zero or negative can never be assigned.
                if (wmLicenseType.LicenseCount <= 0)
                {
                    throw new ArgumentException("A license was not available", "licenseGuid");
                }

                int licenseCount = wmLicenseType.LicenseCount;
                // Active assignments of this type across all staff, counted by comparing the type
                // entity itself.
                int assignedCount = _entityContext.GetAllLicenses().Count(l => l.LicenseType == wmLicenseType && !l.Unassigned);

                // Example: LicenseCount 5 with 5 active assignments leaves 0 and throws, while 4
                // assigned leaves 1 and passes.
                if ((licenseCount  - assignedCount) <= 0)
                {
                    throw new ArgumentException("There are no more " + wmLicenseType.ProductName + " licenses available to assign", "request");
                }
            }
        }
    }
}
