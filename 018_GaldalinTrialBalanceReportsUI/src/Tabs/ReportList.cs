/*
 * Plain data for one report: workpaper and tab-location GUIDs, an index, a name, a display name,
 * and a file path that only code in this assembly can set.
 */
using System;

namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    class ReportList
    {
        public Guid WorkpaperGuid { get; set; }
        public Guid TabLocationGuid { get; set; }
        public string Index { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string FilePath { get; internal set; }
    }
}
