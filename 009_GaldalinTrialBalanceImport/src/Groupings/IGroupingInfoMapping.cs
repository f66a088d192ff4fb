/*
 * Pairs an engagement grouping with its external counterpart.
 */
namespace Galdalin.TrialBalance.Import.Groupings
{
    internal interface IGroupingInfoMapping
    {
        IGroupingInfo EngagementGroupingInfo { get; }
        IGroupingInfo ExternalGroupingInfo { get; }
    }
}
