/*
 * Carries grouping settings for a trial balance report as public fields seeded by the constructor.
 * Identifiers start at -1 and the GUID, index, location and worksheet strings start empty, while
 * Name defaults to "Trial Balance Report", IncludeGroup to 1 and SummaryType to 3.
 */
namespace Galdalin.TrialBalance.Reports.UI
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    [Common.LoggerAspect(Category = "Galdalin.TrialBalance.Refresh.GroupsInfo")]
    public class GroupsInfo
    {
        public GroupsInfo()
        {
            TrialBalanceIntID = -1;
            TrialBalanceTypeIntID = -1;
            TBGuid = string.Empty;
            WBGuid = string.Empty;
            EETBGuid = string.Empty;
            Name = "Trial Balance Report";
            Index = string.Empty;
            Location = string.Empty;
            GroupingListIntID = -1;
            IncludeGroup = 1;
            SummaryType = 3;
            ReportWorkSheetName = string.Empty;

            // ListFirstLevelIndex starts as an empty list, not null.
            ListFirstLevelIndex = new List<string>();
        }

        public long TrialBalanceIntID;
        public short TrialBalanceTypeIntID;
        public string TBGuid;
        public string WBGuid;
        public string EETBGuid;
        public string Name;
        public string Index;
        public string Location;
        public int GroupingListIntID;
        public int IncludeGroup;
        /// <summary>
        /// Classified and CombineGroups are not set by the constructor, so they keep the enum
        /// default, CheckState.Unchecked.
        /// </summary>
        public CheckState Classified;
        public int SummaryType;
        public CheckState CombineGroups;
        public List<string> ListFirstLevelIndex;
        public string ReportWorkSheetName;
    }
}
