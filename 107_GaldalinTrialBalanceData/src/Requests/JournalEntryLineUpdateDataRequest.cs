/*
 * Carries what is needed to update one journal entry line: the trial balance and detail ids that
 * locate it, plus its new account, credit, debit and link values.
 */
using System;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class JournalEntryLineUpdateDataRequest
    {
        public long TrialBalanceIntId { get; set; }
        public int JournalEntryDetailIntId { get; set; }

        public int AccountIntId { get; set; }
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public Guid JournalEntryGuid { get; set; }
        public short M3Type { get; set; }
        public string JournalEntryLink { get; set; }
    }

}
