/*
 * Contract for creating a grouping list from a DataTable and allocating its new id and next
 * sequence.
 */
using System.Data;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface ICreateGroupingListOptions
	{
		CreateResult CreateNewGroupingList(DataTable dataTable);
		int CreateNewGroupingListId();
		int NextSequence(DataTable dataTable);
	}
}
