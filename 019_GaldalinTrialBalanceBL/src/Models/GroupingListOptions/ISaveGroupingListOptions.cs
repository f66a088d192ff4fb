/*
 * Write-side contract for grouping lists: inserting, copying, renaming, changing ids,
 * resequencing, setting M3 status and creation year, deleting and backing up.
 * CreateAccountGroupingRelatedTempTables returns a DataSet and pairs with
 * DropAccountGroupingRelatedTempTables. InsertGroupingAndMapAccountFromTemp takes the old and new
 * ids with a share path.
 */
using System.Data;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface ISaveGroupingListOptions
	{
		DataSet CreateAccountGroupingRelatedTempTables(string sharePath, int intOldId);
		void InsertConsGroupingList(DataRow row);
		void InsertGroupingAndMapAccountFromTemp(int oldId, int newId, string sharePath);
		void CopyGroupingAndMapAccount(int fromGroupingListId, int toGroupingListId);
		void UpdateGroupingListName(int id, string name);
		void UpdateGroupingListId(DataRow activeRow);
		void UpdateGroupingListSequence(int groupingListId, int sequence);
		void UpdateM3Status(int groupingListId, int m3Status);
		void UpdateGroupingListCreationYear(int groupingListId, int vendorYear);
		void UpdatedAllJournalEntriesM3TypeToNotApplicable();
		void UpdateM3TypeOnFederalTaxJournalEntries(int groupingListId, int taxEntityNumber, int vendorDecadeAndYear, string aoptxFilePath, string sePassword);
		void DropAccountGroupingRelatedTempTables();
		void DeleteGroupingList(int groupingListId);
		void BackupTrialBalance(int groupingListId, string sharePath);
	}
}
