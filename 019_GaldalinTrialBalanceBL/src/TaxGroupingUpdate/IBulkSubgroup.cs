/*
 * Internal read-only view of one subgroup: its parent group, indexes, description and line number.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    interface IBulkSubgroup
    {
        IGroupEntity GroupEntity { get; }

        string GroupIndex { get; }

        string SubgroupIndex { get; }

        string Description { get; }

        int LineNum { get; }
    }
}
