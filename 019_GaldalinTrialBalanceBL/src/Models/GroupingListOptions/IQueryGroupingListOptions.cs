/*
 * Read-side contract for grouping lists. It covers the grid view, lookups between name and id,
 * counts by name, by id or in total, the largest id, and vendor year. It also returns a DataSet
 * for a grouping list and trial balance pair.
 */
using System.Data;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface IQueryGroupingListOptions
	{
		DataView GetGridData();
		int GetGroupingListOptionsIdByName(string groupingListName);
		int GetGroupingListCountByName(string name);
		string GetGroupingNameById(int groupingListId);
		int GetGroupingListCountById(int groupingListId);
		int GetMaxGroupingListId();
		int SelectCountTableNameGrpList(int groupingListId);
		DataSet GetGroupingListBySql(int groupingListIntId, int trialBalanceIntId);
		int IsAnyUSTaxExist();
		int GetGroupingListCount();
		int GetVendorYear(int groupingListId);
	}
}
