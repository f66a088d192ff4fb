/*
 * Builds, from one override grouping list, the members a consolidated grouping list may override.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public interface IBuildConsolidatedOverrideGroupingListMembers
    {
        ConsolidatedGroupingListOverridableMembers Get(IGroupingListEntity overrideGroupingList);
    }
}
