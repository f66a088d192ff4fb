/*
 * Declares two contracts for grouping-list metadata in external import: a resolver that maps a
 * lookup string to a full engagement grouping-list name, and a grouping-list description whose
 * Initialize receives that resolver.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure.Common;

namespace Galdalin.TrialBalance.BL.ImportExternal.Common
{
	public interface IGetEngagementGroupingListFullName
	{
		string GetEngagementGroupingListFullName(string lookup);
	}

	public interface IGroupingListInfo
	{
		string GroupingListName { get; }
		string AccountGroupMapField { get; }
		string AccountSubgroupMapField { get; }
		GroupingListInfoModel Model { get; }

		int EngagementGroupingListIntId { get; set; }
		string EngagementGroupingListBaseName { get; set; }
		string EngagementGroupingListFullName { get; set; }
		/// <summary>
		/// FirstGroup and LastGroup are separate settable references that this contract does not
		/// tie to the dictionary.
		/// </summary>
		Dictionary<string, GroupingInfo> GroupingDictionary { get; set; }
		GroupingInfo FirstGroup { get; set; }
		GroupingInfo LastGroup { get; set; }

		bool SuppressConversion { get; set; }

		void Initialize(IGetEngagementGroupingListFullName nameLookup);
		bool ShouldConvert();
	}
}
