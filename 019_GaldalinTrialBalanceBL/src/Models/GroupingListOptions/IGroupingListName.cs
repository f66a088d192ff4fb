/*
 * Contract for validating a proposed grouping list name, optionally without messages, and for
 * deriving a new name in a chosen style.
 */
using System.Data;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface IGroupingListName
	{
		bool ValidateName(DataRow activeRow, string newName, bool suppressMessages);
		string GetNewGroupName(string oldName, GroupingListName.NewNameStyle style);
	}
}
