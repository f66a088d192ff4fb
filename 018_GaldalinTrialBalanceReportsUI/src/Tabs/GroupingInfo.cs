/*
 * Holds one grouping entry: its group number, first-level index text and description.
 */
namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    class GroupingInfo
    {
        public int Group { get; set; }
        public string FirstLevelIndex { get; set; }
        public string Description { get; set; }
    }
}
