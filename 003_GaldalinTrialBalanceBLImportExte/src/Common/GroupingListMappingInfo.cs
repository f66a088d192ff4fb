/*
 * Pairs an engagement grouping list's id and name, which are fixed by the internal constructor and
 * read-only outside, with a GroupingListInfo reference that callers assign directly.
 */
using PostSharp.Patterns.Diagnostics;
using System.Data.SqlClient;

namespace Galdalin.TrialBalance.BL.ImportExternal.Common
{
    public class GroupingListMappingInfo
    {
        
        internal int EngagementGroupingListIntId { get; private set; }
        
        internal string EngagementGroupingListName { get; private set; }

        internal IGroupingListInfo GroupingListInfo;  

        [Log]
        internal GroupingListMappingInfo(int groupingListIntId, string groupingListName)
        {

            EngagementGroupingListIntId = groupingListIntId;
            EngagementGroupingListName = groupingListName;
        }
    }
}
