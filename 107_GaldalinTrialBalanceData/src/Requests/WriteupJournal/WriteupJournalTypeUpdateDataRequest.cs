/*
 * Settable trial balance id and journal type id alongside abbreviation and description strings,
 * which stay null unless assigned.
 */
namespace Galdalin.TrialBalance.Data.Requests.WriteupJournal
{
    public class WriteupJournalTypeUpdateDataRequest
    {
        public long TrialBalanceIntId {get;set;}
        public int JournalTypeId {get;set;}
        public string Abbreviation {get;set;}
        public string Description {get;set;}
    }
}
