/*
 * Holds a tab's string ID, its name and its parent ID as plain settable properties.
 */
using Galdalin.TrialBalance.Reports.Engine.Data;

namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    class TabInfo
    {
        public string TabID { get; set; }
        public string Name { get; set; }
        public string ParentID { get; set; }
    }
}
