/*
 * Carries the GUID and product name of one license assigned to a staff member, as LicenseApi
 * returns it.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.License
{
    public class LicenseAssignedToStaffResponseDto
    {
        public LicenseGuid LicenseGuid { get; set; }

        public string ProductName { get; set; }

        public override string ToString()
        {
            return ProductName;
        }

    }
}
