/*
 * Carries inputs for assigning licenses: acting staff, target staff, license guid list, and a
 * central-server flag.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.License
{
    public class AssignStaffLicenseRequest
    {
        public bool IsCentral { get; set; }

        public StaffGuid LoggedinStaffGuid { get; set; }

        public StaffGuid StaffGuid { get; set; }

        public List<LicenseGuid> LicenseGuids { get; set; }
    }
}
