/*
 * Contract for validating edited id text on a row and checking whether a new id is too large.
 */
using System.Data;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface IGroupingListId
	{
		bool ValidateIdChanges(DataRow activeRow, string newIdText);
		bool IsJustWayTooBig(int newId);
	}
}
