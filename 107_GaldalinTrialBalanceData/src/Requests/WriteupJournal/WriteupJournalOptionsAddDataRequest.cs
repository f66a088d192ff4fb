/*
 * Plain settable option values keyed by a trial balance id and a journal type id.
 */
using System;

namespace Galdalin.TrialBalance.Data.Requests.WriteupJournal
{
    public class WriteupJournalOptionsAddDataRequest
    {
        public int DateSetting {get;set;}
        public int JournalTypeId {get;set;}
        public int ReferenceSetting {get;set;}
        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue if never set.
        /// </summary>
        public DateTime SpecificDate {get;set;}
        public long TrialBalanceIntId {get;set;}
        public int AccountSetting {get;set;}
    }
}
