/*
 * Describes one license type's product, total count and available count.
 */
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.License
{
    public class LicenseTypeResponseDto
    {
        public LicenseGuid LicenseGuid { get; set; }
        public string ProductName { get; set; }
        public Int32 LicenseCount { get; set; }
        public Int32 AvailableLicenses { get; set; }

        public override string ToString()
        {
            // Prints just the product name, leaving out the GUID and counts.
            return ProductName;
        }
    }
}
