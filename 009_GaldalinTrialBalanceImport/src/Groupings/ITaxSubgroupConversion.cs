/*
 * Internal link from an external tax grouping index, held as a string, to an engagement tax
 * subgroup.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Import.Groupings
{
    internal interface ITaxSubgroupConversion
    {
        string ExternalTaxGroupingIndex { get; }
        IGroupingIdentity EngagementTaxSubgroupIdentity { get; }
        string Description { get; }
    }
}
