/*
 * Holds the inputs for assigning license types to several staff members in one call: the staff
 * list, the license types, a count and the logged-in staff member. It also carries the outcome
 * back as license/staff pairs, split into those assigned and those not assigned.
 */
using System.Collections.Generic;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.License
{
    public class BulkAssignLicenseToStaffRequest
    {
        private List<StaffGuid> _staff;
        private List<ILicenseTypeEntity> _licenses;
        private int _licenseCount;
        private StaffGuid _loggedInStaffGuid;
        /// <summary>
        /// Readonly and created in the constructor, so Result is never null and each read returns
        /// the same object; only its two lists can be replaced.
        /// </summary>
        private readonly AssignLicenseToStaffRequestResult _result;

        public BulkAssignLicenseToStaffRequest()
        {
            _result = new AssignLicenseToStaffRequestResult();
        }

        #region Properties

        public List<StaffGuid> Staff
        {
            get => _staff;
            set => _staff = value;
        }

        public List<ILicenseTypeEntity> Licenses
        {
            get => _licenses;
            set => _licenses = value;
        }

        public int LicenseCount
        {
            get => _licenseCount;
            set => _licenseCount = value;
        }

        public StaffGuid LoggedInStaffGuid
        {
            get => _loggedInStaffGuid;
            set => _loggedInStaffGuid = value;
        }

        public AssignLicenseToStaffRequestResult Result => _result;

        public class AssignLicenseToStaffRequestResult
        {
            /// <summary>
            /// Each entry pairs one license type with one staff member; both lists start null
            /// because the class gives them no initial value.
            /// </summary>
            public List<(ILicenseTypeEntity license, StaffGuid staffGuid)> StaffLicensesAssigned { get; set; }
            public List<(ILicenseTypeEntity license, StaffGuid staffGuid)> StaffLicensesNotAssigned { get; set; }
        }

        #endregion
    }
}
