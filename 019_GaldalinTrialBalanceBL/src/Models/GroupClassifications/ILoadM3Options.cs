/*
 * Loads the M3 options of one grouping list as a filterable binding list.
 */
namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface ILoadM3Options
    {
        FilterableBindingList<M3OptionViewModel> Load(int groupingListId);
    }
}
