/*
 * Declares license operations: reading license types, counting the total and available licenses of
 * a type, and listing, assigning and unassigning licenses for a staff member.
 */
using System.Collections.Generic;

using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.License
{
    public interface ILicenseApi
    {
        List<LicenseTypeResponseDto> GetAllLicenseTypes(IApiContext apiContext);

        LicenseTypeResponseDto GetLicenseType(IApiContext apiContext, LicenseGuid licenseGuid);

        int GetTotalLicenseCount(IApiContext apiContext, LicenseGuid licenseType);

        int GetAvailableLicenseCount(IApiContext apiContext, LicenseGuid licenseType);

        List<LicenseAssignedToStaffResponseDto> GetLicensesAssignedToStaff(IApiContext apiContext, StaffGuid staff);

        /// <summary>
        /// Assigning and unassigning both take a list of LicenseGuid values, so several licenses
        /// can change in one call.
        /// </summary>
        void AssignLicensesToStaff(IApiContext apiContext, StaffGuid staffGuid, List<LicenseGuid> licenseGuids);

        void UnAssignLicensesFromStaff(IApiContext apiContext, StaffGuid staffGuid, List<LicenseGuid> licenseGuids);

        List<LicenseTypeResponseDto> GetPageLicenseTypes(IApiContext apiContext, int pageNumber, int pageSize);
    }
}
