/*
 * Moves cut or copied subgroups under a target group. It also promotes chosen subgroups of a
 * parent group within a grouping list, given all its groups.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface IMoveSubGroups
    {
        void MoveSubGroups(GroupViewModel targetGroup, CutOrCopySubGroupsModel source);
        void PromoteSubGroup(GroupingListDataModel groupingList, IList<GroupViewModel> groups,
            GroupViewModel parentGroup, IList<SubGroupViewModel> modelsToPromote);
    }
}
