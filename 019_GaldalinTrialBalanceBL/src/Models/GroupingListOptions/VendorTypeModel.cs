/*
 * Treats vendor type id 2 as the only M3 vendor type; any other id returns false.
 */
namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
    public class VendorTypeModel : IVendorTypeModel
    {
        private const int TaxProVendorTypeId = 2;

        public bool IsM3Vendor(int vendorTypeId)
        {
            return TaxProVendorTypeId == vendorTypeId;
        }
    }
}
