/*
 * Contract over quick link updates. It checks dynalinks by check type, with grouping list, view
 * and column ids defaulting to -1, and checks criteria for a grouping list. It also updates
 * groups, and splits a subgroup delete into a begin call per id and a separate commit.
 */
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapTBQuickLinkUpdate
	{
		TBQuickLinkUpdate.EnumDynaCheckResult CheckDynalink(TBQuickLinkUpdate.EnumDynaCheckType checkType,
			int groupListingId = -1, int viewUId = -1, int columnUid = -1);

		GlobalEnums.EnumMessageResult CheckCriteria(int groupingListId);

		void UpdateGroupWithSendToTax(int groupingListId, int id);

		void UpdateGroup(int groupingListId, int id);

		void DeleteSubGroupBegin(int groupingListId, int id);

		void DeleteSubGroupCommit();
	}
}
