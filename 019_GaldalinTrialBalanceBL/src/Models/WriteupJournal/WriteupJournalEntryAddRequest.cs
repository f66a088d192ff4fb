using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalEntryAddRequest
    {
        /// <summary>
        /// This nested type hides any outer RequestResult inside this class, so results here carry
        /// only the new entry's identifiers.
        /// </summary>
        public class RequestResult
        {
            /// <summary>
            /// Both identifiers stay null until the entry has been added.
            /// </summary>
            public Guid? EntryGuid { get; set; }
            public int? EntryId { get; set; }
        }

        public WriteupJournalEntryAddRequest()
        {
            // Results is set here so handlers can write to it without a null check.
            Results = new RequestResult();
        }

        public BinderGuid BinderGuid { get; set; }
        public TrialBalanceGuid TrialBalanceGuid { get; set; }
        public int AccountId { get; set; }
        public decimal Amount { get; set; }
        public string TransactionDescription { get; set; }
        public string ReferenceNumber { get; set; }
        public DateTime TransactionDate { get; set; }
        public int WriteupJournalTypeId { get; set; }

        /// <summary>
        /// The results of the request.
        /// 
        /// Certain request will have feedback on the results such as success or
        /// failure which is apparent by the return value. However, this provides
        /// more detailed information on specific information.
        /// </summary>
        public RequestResult Results { get; set; }
    }
}
