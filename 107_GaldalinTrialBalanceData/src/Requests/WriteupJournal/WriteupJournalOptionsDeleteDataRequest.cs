/*
 * Holds a trial balance id and a journal type id, both settable.
 */
namespace Galdalin.TrialBalance.Data.Requests.WriteupJournal
{
    public class WriteupJournalOptionsDeleteDataRequest
    {
        public long TrialBalanceIntId {get;set;}
        public int JournalTypeId {get;set;}
    }
}
