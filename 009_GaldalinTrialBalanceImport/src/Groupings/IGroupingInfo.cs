/*
 * Internal grouping description: identity, name, and its tags on the engagement and external
 * sides.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Import.Groupings
{
    internal interface IGroupingInfo
    {
        IGroupingIdentity Identity { get; }
        string EngagementGroupingTag { get; }
        string ExternalGroupingTag { get; }
        string Name { get; }
    }
}
