/*
 * Supplies legacy writeup report creation with writeup journal entries filtered by trial balance
 * and journal entry type id. It also gives all trial balances, the writeup journal types of one
 * trial balance, and a unique name for a journal type.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using TrialBalanceGuid = Galdalin.TrialBalance.Infrastructure.TrialBalanceGuid;

namespace Galdalin.TrialBalance.BL.LegacyReportWriteupCreate
{
    public interface ILegacyReportWriteupCreateQueries
    {
        List<IWriteUpJournalEntryEntity> WriteUpJournalEntryEntities(TrialBalanceGuid trialBalanceGuid, int journalEntryTypeId);

        IEnumerable<IWorkpaperEntity> AllTrialBalances();

        List<IWriteUpJournalTypeEntity> AllWriteupJournalTypesFor(TrialBalanceGuid trialBalanceGuid);

        string GetUniqueName(WriteupJournalType writeupJournalTypeViewModel);
    }
}
