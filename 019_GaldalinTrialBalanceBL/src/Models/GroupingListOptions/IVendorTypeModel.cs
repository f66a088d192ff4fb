/*
 * Contract telling whether a vendor type id is an M3 vendor.
 */
namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface IVendorTypeModel
	{
		bool IsM3Vendor(int vendorTypeId);
	}
}
