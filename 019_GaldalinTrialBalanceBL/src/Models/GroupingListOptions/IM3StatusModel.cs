/*
 * Contract deciding M3 eligibility from vendor year, vendor type id and tax entity number.
 */
namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface IM3StatusModel
	{
		bool IsM3StatusEligible(int vendorYear, int vendorTypeId, int taxEntityNumber);
	}
}
