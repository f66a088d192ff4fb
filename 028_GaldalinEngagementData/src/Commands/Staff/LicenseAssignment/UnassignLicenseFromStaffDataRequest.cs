/*
 * Carries the staff/license pairs whose matching License rows the unassign handler flags.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Staff.LicenseAssignment;


public class UnassignLicenseFromStaffDataRequest
{

    private List<(LicenseGuid, StaffGuid)> _staffLicenses;
    public List<(LicenseGuid, StaffGuid)> StaffLicenses { get =>  _staffLicenses; set => _staffLicenses = value; }
    public UnassignLicenseFromStaffDataRequest()
    {
    }
}
