/*
 * Computes a short-valued M3 status for a consolidated grouping list. It draws on the override
 * list, the consolidated trial balance and list, and the members
 * IBuildConsolidatedOverrideGroupingListMembers returns.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public interface IComputeConsolidatedGroupingListM3Status
    {
        short GetConsolidatedGroupingListM3Status(IGroupingListEntity overrideGroupingList,
            ITrialBalanceEntity consolidatedTrialBalance,
            IGroupingListEntity consolidatedGroupingList,
            ConsolidatedGroupingListOverridableMembers overrideMembers);
    }
}
