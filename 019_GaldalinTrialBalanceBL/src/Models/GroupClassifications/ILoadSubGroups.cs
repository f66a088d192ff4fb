/*
 * Returns, from the flat list of all groups and subgroups, the subgroup view models for one
 * first-level group.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface ILoadSubGroups
    {
        IEnumerable<SubGroupViewModel> GetSubGroups(List<GroupingDataModel> allGroupsAndSubGroups, GroupingDataModel firstLevelGroupingDataModel);

    }
}
