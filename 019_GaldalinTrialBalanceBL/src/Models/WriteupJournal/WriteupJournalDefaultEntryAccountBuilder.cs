/*
 * Chooses the default account for a new writeup journal entry from the journal type's stored
 * account setting: Blank yields null, and Repeat yields the caller's most recent account, which
 * may itself be null.
 */
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalDefaultEntryAccountBuilder : IBuildWriteupEntryDefaultAccount
    {
        private readonly BinderGuid _binderGuid;
        private readonly IWriteupJournalQueries _queries;

        public WriteupJournalDefaultEntryAccountBuilder(BinderGuid binderGuid, IWriteupJournalQueries queries)
        {
            _binderGuid = binderGuid;
            _queries = queries;
        }

        /// <summary>
        /// Options are re-read on every call, so a changed setting applies to the next entry; any
        /// setting other than Blank or Repeat throws.
        /// </summary>
        public int? GetNewEntryAccount(TrialBalanceGuid trialBalanceGuid, int journalTypeId, int? mostRecentAccount)
        {
            var options = _queries.JournalTypeOptions(_binderGuid, trialBalanceGuid, journalTypeId);
            if (options.AccountSetting == WriteupOptionsSettings.Account.Blank)
            {
                return default(int?);
            }
            if (options.AccountSetting == WriteupOptionsSettings.Account.Repeat)
                return mostRecentAccount;
            throw new Exception("Unknown account setting");
        }
    }
}
