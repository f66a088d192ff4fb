// GroupingListInfoModel: the state of one external grouping list during an import (its engagement list and the
// grouping tree read from the external file), named by IGroupingListInfo.Model, SyvofenGroupingListInfo (its base
// class) and ExternalImport; declared nowhere in the tree. ShouldConvert: a list is converted when it maps to an
// engagement grouping list (unknown lists get no full name) and its conversion is not suppressed.
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.ImportExternal.Common
{
    public class GroupingListInfoModel
    {
        public int EngagementGroupingListIntId { get; set; }
        public string EngagementGroupingListBaseName { get; set; }
        public string EngagementGroupingListFullName { get; set; }
        public Dictionary<string, GroupingInfo> GroupingDictionary { get; set; }
        public GroupingInfo FirstGroup { get; set; }
        public GroupingInfo LastGroup { get; set; }
        public bool SuppressConversion { get; set; }

        public bool ShouldConvert()
        {
            return !SuppressConversion && !string.IsNullOrEmpty(EngagementGroupingListFullName);
        }
    }
}
