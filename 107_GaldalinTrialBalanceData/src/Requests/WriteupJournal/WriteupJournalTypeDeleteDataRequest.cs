/*
 * Holds a trial balance id and a journal type id, both settable with no checks.
 */
namespace Galdalin.TrialBalance.Data.Requests.WriteupJournal
{
    public class WriteupJournalTypeDeleteDataRequest
    {
        public long TrialBalanceIntId {get;set;}
        public int JournalTypeId {get;set;}
    }
}
