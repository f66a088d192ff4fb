/*
 * Holds grouping list view models and finds one by owning subsidiary or by surrogate key,
 * returning null when nothing matches.
 */
#region using

using System.Collections.Generic;
using System.Linq;

using Galdalin.TrialBalance.BL.Entities;

#endregion

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
    public class SubsidiaryGroupingListViewModelList: List<GroupingListViewModel>, ISubsidiaryGroupingListViewModelList
    {
        /// <summary>
        /// A match needs both the subsidiary's document guid and the grouping list id, so equal ids
        /// under different subsidiary documents stay apart. A missing subsidiary, document guid or
        /// grouping list gives null.
        /// </summary>
        public GroupingListViewModel GetGroupingListViewModel(ISubsidiaryEntity subsidiary)
        {
            if (subsidiary == null) return null;

            if (null == subsidiary.SubsidiaryDocGuid) return null;
            if (subsidiary.SubsidiaryGroupingList == null) return null;

            var groupingList =
                this.FirstOrDefault(gl => gl.SubsidiaryDocId == subsidiary.SubsidiaryDocGuid.Guid &&
                                     gl.Id == subsidiary.SubsidiaryGroupingList.Id);

            return groupingList;
        }

        /// <summary>
        /// Keys compare by exact case-sensitive string equality, and blank keys return null without
        /// searching.
        /// </summary>
        public GroupingListViewModel GetGroupingListViewModel(string surrogateKey)
        {
            if (string.IsNullOrWhiteSpace(surrogateKey))
                return null;

            var groupingList =
                this.FirstOrDefault(gl => gl.SurrogateKey == surrogateKey);

            return groupingList;
        }
    }
}
