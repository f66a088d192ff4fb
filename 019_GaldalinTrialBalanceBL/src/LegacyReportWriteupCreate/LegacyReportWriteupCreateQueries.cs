using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.LegacyReportWriteupCreate
{
    /// <summary>
    /// Write-up queries
    /// </summary>
    public class LegacyReportWriteupCreateQueries : ILegacyReportWriteupCreateQueries
    {
        private readonly IBinderEntity _binder;
        private readonly IWorkpaperEntityQueries _workpaperQueries;

        /// <summary>
        /// Create write-up queries
        /// </summary>
        /// <param name="binder">The current working binder</param>
        /// <param name="workpaperQueries">Used for name generation</param>
        public LegacyReportWriteupCreateQueries(IBinderEntity binder,
                                                IWorkpaperEntityQueries workpaperQueries)
        {
            _binder = binder;
            _workpaperQueries = workpaperQueries;
        }

        /// <summary>
        /// Get the list of journal entries for the specified type
        /// </summary>
        /// <param name="trialBalanceGuid">The trial balance guid</param>
        /// <param name="journalEntryTypeId">The type</param>
        /// <returns>The list of journal entries</returns>
        public List<IWriteUpJournalEntryEntity> WriteUpJournalEntryEntities(TrialBalanceGuid trialBalanceGuid, int journalEntryTypeId)
        {
            // Only entries whose journal type matches the id are returned. The list is a new copy,
            // so callers can change it without touching the trial balance.
            return
                _binder.GetTrialBalance(trialBalanceGuid)
                       .WriteUpJournalEntries.Where(wue => wue.JournalType.Id == journalEntryTypeId)
                       .ToList();
        }

        /// <summary>
        /// Get the list of trial balances for report write-up
        /// </summary>
        /// <returns>The list of trial balances</returns>
        public IEnumerable<IWorkpaperEntity> AllTrialBalances()
        {            
            // Trial balances in the trash are left out. ToList takes a snapshot so later changes
            // to the binder do not affect what the caller enumerates.
            return _binder.GetWriteUpTrialBalanceWorkpapers().Where(tb => !tb.IsTrash).ToList();                        
        }

        /// <summary>
        /// Get all write-up journal types for the specified trial balance
        /// </summary>
        /// <param name="trialBalanceGuid">The trial balance guid</param>
        /// <returns>The list of journal types</returns>
        public List<IWriteUpJournalTypeEntity> AllWriteupJournalTypesFor(TrialBalanceGuid trialBalanceGuid)
        {
            // Returns a copy of every journal type on the trial balance, with no filtering.
            return _binder.GetTrialBalance(trialBalanceGuid)
                          .WriteUpJournalTypes.ToList();
        }

        /// <summary>
        /// Get the next available write-up workpaper name
        /// </summary>
        /// <param name="writeupJournalType">The journal type of the next name</param>
        /// <returns>The next name</returns>
        public string GetUniqueName(WriteupJournalType writeupJournalType)
        {
            // The journal type's display name is the base for the new name, and uniqueness is
            // checked within the current binder only. The Id is not used here.
            return _workpaperQueries.GetUniqueName(_binder.BinderGuid, writeupJournalType.Name);
        }        
    }
}
