/*
 * Declares a translator between business-layer entities and writeup journal view models. Five
 * ToViewModel overloads, chosen by entity interface type, map journal types, accounts, journal
 * settings, workpapers (as trial balances) and journal entries to view models. The remaining
 * methods work in the other direction. Each combines a binder guid, a trial balance, a journal
 * type and either an entry or an options view model into a request for building, adding or
 * updating an entry, or for saving options.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.WriteupJournal;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public interface ITranslateWriteUpJournalModels
    {
        WriteupJournalTypeViewModel ToViewModel(IWriteUpJournalTypeEntity entity);

        AccountViewModel ToViewModel(IAccountEntity entity);

        WriteupJournalTypeOptionsViewModel ToViewModel(IWriteUpJournalSettingEntity entity);

        TrialBalanceViewModel ToViewModel(IWorkpaperEntity entity);

        WriteupJournalEntryViewModel ToViewModel(IWriteUpJournalEntryEntity entity);

        WriteupJournalEntryRequestModel BuildEntryRequestModel(BinderGuid binderGuid, TrialBalanceViewModel trialBalanceViewModel,
            WriteupJournalTypeViewModel writeupJournalTypeViewModel, WriteupJournalEntryViewModel writeupJournalEntryViewModel);

        WriteupJournalEntryAddRequest WriteupJournalEntryAddRequest(BinderGuid binderGuid, TrialBalanceViewModel trialBalance, WriteupJournalTypeViewModel journalType, WriteupJournalEntryViewModel entry);

        WriteupJournalEntryUpdateRequest WriteupJournalEntryUpdateRequest(BinderGuid binderGuid, TrialBalanceViewModel trialBalance, WriteupJournalTypeViewModel journalType, WriteupJournalEntryViewModel entry);

        WriteupJournalOptionsSaveRequest WriteupJournalOptionsSaveRequest(BinderGuid binderGuid, TrialBalanceViewModel trialBalance, WriteupJournalTypeViewModel journalType, WriteupJournalTypeOptionsViewModel vm);
    }
}
