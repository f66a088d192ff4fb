using System;

namespace Galdalin.TrialBalance.Data.Requests
{
    /// <summary>
    /// The Data request passed to the JournalEntryHeaderNew BackgroundTask
    /// </summary>
    public class JournalEntryHeaderNewDataRequest
    {
        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// EmptyRecurringOnRollForwardFlg
        /// </summary>
        public string EmptyRecurringOnRollForwardFlg { get; set; }

        /// <summary>
        /// JournalEntryGuid
        /// </summary>
        public Guid JournalEntryGuid { get; set; }

        /// <summary>
        /// JournalEntryNo
        /// </summary>
        public int JournalEntryNo { get; set; }

        /// <summary>
        /// JournalEntryTypeIntId
        /// </summary>
        public int JournalEntryTypeIntId { get; set; }

        /// <summary>
        /// Note
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// PeriodIntNo
        /// </summary>
        public short PeriodIntNo { get; set; }

        /// <summary>
        /// PeriodTypeIntId
        /// </summary>
        public short PeriodTypeIntId { get; set; }

        /// <summary>
        /// RecurringOnRollforwardFlg
        /// </summary>
        public string RecurringOnRollforwardFlg { get; set; }

        /// <summary>
        /// ReversingOnRollforwardFlg
        /// </summary>
        public string ReversingOnRollforwardFlg { get; set; }

        /// <summary>
        /// TrialBalanceIntId
        /// </summary>
        public long TrialBalanceIntId { get; set; }

        /// <summary>
        /// WorkpaperReference
        /// </summary>
        public string WorkpaperReference { get; set; }

        /// <summary>
        /// Contains the output from the JournalEntryHeaderNew BackgroundTask
        /// </summary>
        public RequestResults Results { get; private set; }

        ///<summary>Instantiates the object of type JournalEntryHeaderNewDataRequest</summary>
        public JournalEntryHeaderNewDataRequest()
        {
            // Results is created here and its setter is private, so it is never null and callers
            // cannot replace it. The JournalEntryHeaderNew task writes the new entry's
            // JournalEntryGuid into this same instance, and the caller reads it back after the
            // task runs. Any copy of the request taken before execution still points to the same
            // RequestResults object. Results.JournalEntryGuid is separate from the input
            // JournalEntryGuid property, so setting one never changes the other.
            Results = new RequestResults();
        }

        /// <summary>
        /// The results returned after executing the JournalEntryHeaderNew BackgroundTask
        /// </summary>
        public class RequestResults
        {
            /// <summary>
            /// JournalEntryGuid
            /// </summary>
            public Guid JournalEntryGuid { get; set; }
        }
    }
}
