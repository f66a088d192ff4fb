/*
 * Updates tax links from trial balance data. Accounts, groups, subgroups, journal entries and
 * write-up journal entry types can be added to an update list, and CommitUpdate applies that list.
 * The Update methods act on a single account or group, and the CheckDynalink and CheckCriteria
 * calls return check results.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;
using static Galdalin.TrialBalance.Infrastructure.GlobalEnums;

namespace Galdalin.TrialBalance.BL.TBTaxLink
{
    public interface ITBQuickLinkUpdate
    {
        void LoadQuickUpdateInfo(BinderGuid binderGuid, WorkpaperGuid workpaperGuid);

        /// <summary>
        /// This overload is keyed only by check type; the overload below narrows the check to one
        /// grouping list, view and column.
        /// </summary>
        TBQuickLinkUpdate.EnumDynaCheckResult CheckDynalink(TBQuickLinkUpdate.EnumDynaCheckType conCheckConSolidate);

        TBQuickLinkUpdate.EnumDynaCheckResult CheckDynalink(TBQuickLinkUpdate.EnumDynaCheckType eDynaLinkCheckType, int groupingListId, int viewId,
            int columnId);

        EnumMessageResult CheckCriteria();

        void ResetTrialBalanceEntity();

        void UpdateAccount(IAccountEntity account);

        /// <summary>
        /// Accounts can be given as an entity or an int here, while AddAccountToUpdateList takes an
        /// entity or an account character number.
        /// </summary>
        void UpdateAccount(int account);

        void UpdateGroup(int groupingListId, int groupId);

        void UpdateGroupWithSendToTax(int groupingListId, int groupId);

        void AddWriteupJournalEntryTypeToUpdateList(int writeupJournalEntryType);

        void AddAccountToUpdateList(string accountCharNo);

        void AddAccountToUpdateList(IAccountEntity account);

        void AddGroupOrSubgroupToUpdateList(string groupIndex, string sSecondLevelIndex);

        void AddJournalEntryToUpdateList(IJournalEntryEntity journalEntry);

        void CommitUpdate();
    }
}
