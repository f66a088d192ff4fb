namespace Galdalin.TrialBalance.BL.Requests
{
    using System;
    using Galdalin.TrialBalance.Infrastructure;

    /// <summary>
    /// Represents a Request to add a new Non-Standard (i.e. Optional) Journal Entry to the Binder
    /// </summary>
    public class JournalEntryNewRequest
    {
        private BinderGuid m_BinderGuid;
        /// <summary>
        /// Holds its default of zero until set, and zero is not told apart from a real id anywhere
        /// in this class.
        /// </summary>
        private long m_TrialBalanceIntId;
        /// <summary>
        /// Stored as a short to match the lookup's internal id; a value that fits in an int but not
        /// in a short cannot be assigned without an explicit cast.
        /// </summary>
        private short m_PeriodTypeIntId;
        private int m_JournalEntryTypeIntId;
        /// <summary>
        /// This is a short while JournalEntryNo is an int, so the two numbers have different ranges
        /// and cannot be copied into each other without care.
        /// </summary>
        private short m_PeriodIntNo;
        private int m_JournalEntryNo;
        private string m_Description;
        private string m_WorkpaperReference;
        /// <summary>
        /// The three roll-forward flags are plain strings with no checking here, so a null, an
        /// empty string or any other text passes straight through to whatever reads the request.
        /// </summary>
        private string m_RecurringOnRollForwardFlag;
        private string m_ReversingOnRollForwardFlag;
        private string m_EmptyRecurringOnRollForwardFlag;
        private string m_Note;
        /// <summary>
        /// A separate reference from BinderGuid and TrialBalanceIntId; all three are independent
        /// fields, and nothing here checks that they point to the same trial balance.
        /// </summary>
        private AlternateWorkpaperGuid m_TrialBalanceDocId;
        private RequestResults m_Results;

        /// <summary>
        /// Constructor 
        /// </summary>
        public JournalEntryNewRequest()
        {
            // Results is created here because its setter is private, so a caller can never supply
            // or replace it; a new request always carries an empty result holder for the handler
            // to fill in.
            Results = new RequestResults();
        }

        /// <summary>
        /// Reference to the Binder
        /// </summary>
        public BinderGuid BinderGuid { get => m_BinderGuid; set => m_BinderGuid = value; }

        /// <summary>
        /// Internal Id of the Trial Balance which hosts the new Non-Standard (i.e. Optional) Journal Entry
        /// </summary>
        public long TrialBalanceIntId { get => m_TrialBalanceIntId; set => m_TrialBalanceIntId = value; }

        /// <summary>
        /// Used alongside PeriodIntNo to determine whether the Non-Standard (i.e. Optional) Journal Entry
        /// is to be Recurring or Reversing
        /// <para></para>
        /// Populated with the Internal Id of the Row in the <c>Setup.PeriodType</c> Lookup
        /// that represents 'Before the Period', 'After the Period' or 'Subsequent Event'
        /// </summary>
        public short PeriodTypeIntId { get => m_PeriodTypeIntId; set => m_PeriodTypeIntId = value; }

        /// <summary>
        /// Internal Id of the Row in the <c>Setup.JournalEntryType</c> Lookup for the new
        /// Non-Standard (i.e. Optional) Journal Entry
        /// </summary>
        public int JournalEntryTypeIntId { get => m_JournalEntryTypeIntId; set => m_JournalEntryTypeIntId = value; }

        /// <summary>
        /// Used alongside PeriodTypeIntId to determine whether the Non-Standard (i.e. Optional) Journal Entry
        /// is to be Recurring or Reversing
        /// </summary>
        public short PeriodIntNo { get => m_PeriodIntNo; set => m_PeriodIntNo = value; }

        /// <summary>
        /// Number of the Non-Standard (i.e. Optional) Journal Entry
        /// </summary>
        public int JournalEntryNo { get => m_JournalEntryNo; set => m_JournalEntryNo = value; }

        /// <summary>
        /// Description for the Non-Standard (i.e. Optional) Journal Entry
        /// </summary>
        public string Description { get => m_Description; set => m_Description = value; }

        /// <summary>
        /// Workpaper Reference for the Non-Standard (i.e. Optional) Journal Entry
        /// </summary>
        public string WorkpaperReference { get => m_WorkpaperReference; set => m_WorkpaperReference = value; }

        /// <summary>
        /// Flag indicating whether the Non-Standard (i.e. Optional) Journal Entry is to
        /// Roll Forward since it is Recurring
        /// </summary>
        public string RecurringOnRollForwardFlag { get => m_RecurringOnRollForwardFlag; set => m_RecurringOnRollForwardFlag = value; }

        /// <summary>
        /// Flag indicating whether the Non-Standard (i.e. Optional) Journal Entry is to
        /// Roll Forward since it is Reversing
        /// </summary>
        public string ReversingOnRollForwardFlag { get => m_ReversingOnRollForwardFlag; set => m_ReversingOnRollForwardFlag = value; }

        /// <summary>
        /// Flag indicating whether the Empty Non-Standard (i.e. Optional) Journal Entry is to
        /// Roll Forward since it is Recurring
        /// </summary>
        public string EmptyRecurringOnRollForwardFlag { get => m_EmptyRecurringOnRollForwardFlag; set => m_EmptyRecurringOnRollForwardFlag = value; }

        /// <summary>
        /// Note for the Non-Standard (i.e. Optional) Journal Entry
        /// </summary>
        public string Note { get => m_Note; set => m_Note = value; }

        /// <summary>
        /// Reference to the JournalEntryNew AlternateWorkpaper in TB_WP_ListGroups
        /// </summary>
        public AlternateWorkpaperGuid TrialBalanceDocId { get => m_TrialBalanceDocId; set => m_TrialBalanceDocId = value; }

        /// <summary>
        /// Holds the Request Results
        /// </summary>
        public RequestResults Results { get => m_Results; private set => m_Results = value; }

        /// <summary>
        /// Holds the result of a JournalEntryNewRequest
        /// </summary>
        public class RequestResults
        {

            /// <summary>
            /// Starts as Guid.Empty and stays that way until the new entry's id is written back, so
            /// an all-zero value means no id has been returned yet.
            /// </summary>
            private Guid m_JournalEntryGuid;

            /// <summary>
            /// Id of the new Journal Entry
            /// </summary>
            public Guid JournalEntryGuid { get => m_JournalEntryGuid; set => m_JournalEntryGuid = value; }
        }
    }
}
