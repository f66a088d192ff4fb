/*
 * Loads one grouping list data model by its int id.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface ILoadGroupingLists
    {
        GroupingListDataModel Load(int groupingListId);
    }
}
