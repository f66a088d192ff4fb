/*
 * Contract for deleting the active grouping list row and setting the M3 type of every journal
 * entry to not applicable.
 */
using System.Data;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface IDeleteGroupingListOptions
	{
		void Delete(DataRow activeRow);
		void UpdateM3TypeForAllJournalEntriesToNotApplicable();
	}
}
