/*
 * Mutable data holder pairing a long trial balance id with a journal entry Guid.
 */
namespace Galdalin.TrialBalance.Data.Requests.JournalEntries
{
    using System;

    public class JournalEntryHeaderDeleteDataRequest
    {
        public long TrialBalanceIntId {get;set;}
        public Guid JournalEntryGuid {get;set;}
    }
}
