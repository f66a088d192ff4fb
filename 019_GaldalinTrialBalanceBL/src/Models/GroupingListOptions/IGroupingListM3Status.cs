/*
 * Contract for grouping list M3 status: validating and saving a row's selection, and updating M3
 * type on federal tax journal entries. It also decides eligibility from a row, from an entity, or
 * from grouping list id, vendor type id and tax entity number.
 */
using System.Data;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface IGroupingListM3Status
	{
		bool ValidateM3StatusChanges(DataRow activeRow, bool isSelected);
		void UpdateM3TypeOnFederalTaxJournalEntries(DataRow activeRow);
		bool AreAnyOptionsM3StatusEligible(DataTable table);
		void SaveM3StatusChanges(DataRow activeRow);
		bool IsM3StatusEligible(DataRow row);
		bool IsM3StatusEligible(int groupingListId, int vendorTypeId, int taxEntityNumber);
		bool IsM3StatusEligible(IGroupingListEntity groupingList);
	}
}
