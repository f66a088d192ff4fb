/*
 * Loads the groups of one grouping list, given its id.
 */
namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface ILoadGroups
    {
        GroupViewModelBindingList GetGroups(int groupingListId);
    }
}
