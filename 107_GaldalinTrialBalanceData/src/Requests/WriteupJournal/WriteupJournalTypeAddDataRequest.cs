/*
 * Input values for a journal type, plus a nested holder for an optional result id.
 */
namespace Galdalin.TrialBalance.Data.Requests.WriteupJournal
{
    public class WriteupJournalTypeAddDataRequest
    {
        public class RequestResult
        {
            public int? JournalTypeId {get;set;}
        }

        public long TrialBalanceIntId {get;set;}
        public string Abbreviation {get;set;}
        public string Description {get;set;}
        /// <summary>
        /// Stays null unless a caller assigns it, since no constructor creates it.
        /// </summary>
        public RequestResult Results {get;set;}
        public int JournalTypeId {get;set;}
    }
}
