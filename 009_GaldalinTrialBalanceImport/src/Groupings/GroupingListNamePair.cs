/*
 * Holds matching external and engagement grouping list names as a settable pair.
 */
namespace Galdalin.TrialBalance.Import.Groupings
{
    public class GroupingListNamePair
    {
        public string ExternalGroupingListName { get; set; }
        public string EngagementGroupingListName { get; set; }
    }
}
