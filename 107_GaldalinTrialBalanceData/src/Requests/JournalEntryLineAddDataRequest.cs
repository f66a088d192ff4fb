/*
 * Carries the values for adding a journal entry line, and a nested results object, created with
 * the request, that exposes a settable detail id through IJournalEntryDetailIdResult.
 */
using System;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class JournalEntryLineAddDataRequest
    {
        public JournalEntryLineAddDataRequest()
        {
            // Created here so Results is never null, and its private setter stops callers from
            // replacing it.
            Results = new RequestResults();
        }

        public Int64 TrialBalanceIntId { get; set; }
        public Int32 AccountIntId { get; set; }
        public Decimal Credit { get; set; }
        public Decimal Debit { get; set; }
        public Guid JournalEntryGuid { get; set; }
        public Int16 M3Type { get; set; }
        public String JournalEntryLink { get; set; }
        public RequestResults Results { get; private set; }

        public class RequestResults : IJournalEntryDetailIdResult
        {
            public int JournalEntryDetailIntId { get; set; }
        }
    }
}
