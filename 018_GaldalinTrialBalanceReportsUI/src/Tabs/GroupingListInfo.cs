/*
 * Pairs a grouping list's integer ID with its name, as plain settable properties.
 */
using Galdalin.TrialBalance.Reports.Engine.Data;

namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    class GroupingListInfo
    {
        public int GroupingListIntID { get; set; }
        public string Name { get; set; }

    }
}
