namespace Galdalin.TrialBalance.Data.Requests.WriteupJournal
{
    using System;

    /// <summary>
    /// Carries the new values for an existing write-up journal entry, which is found by EntryGuid
    /// within TrialBalanceIntId.
    /// </summary>
    public class WriteupJournalEntryUpdateDataRequest
    {
        /// <summary>
        /// These names differ from the add request (AccountIntId, Description, JournalEntryCharNo,
        /// WriteUpJournalTypeIntId), so values copied between the two types have to be mapped by
        /// hand.
        /// </summary>
        private int _AccountId;
        /// <summary>
        /// A decimal cannot be null, so an amount that is not set is sent as zero rather than left
        /// unchanged.
        /// </summary>
        private decimal _Amount;
        private string _TransactionDescription;
        /// <summary>
        /// The Guid picks out the entry to change, while the other fields hold its replacement
        /// values. An unset value reads as Guid.Empty.
        /// </summary>
        private Guid _EntryGuid;
        private int _JournalTypeId;
        private string _ReferenceNumber;
        /// <summary>
        /// An unset value reads as DateTime.MinValue, since DateTime cannot be null.
        /// </summary>
        private DateTime _TransactionDate;
        private long _TrialBalanceIntId;

        public WriteupJournalEntryUpdateDataRequest()
        {
        }

        /// <summary>
        /// Internal ID of the account that the journal entry is associated with.
        /// </summary>
        public int AccountId
        {
            get
            {
                return this._AccountId;
            }
            set
            {
                this._AccountId = value;
            }
        }

        /// <summary>
        /// Value of the transaction amount.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return this._Amount;
            }
            set
            {
                this._Amount = value;
            }
        }

        /// <summary>
        /// Description of the counterpart of the account used to store the value.
        /// </summary>
        public string TransactionDescription
        {
            get
            {
                return this._TransactionDescription;
            }
            set
            {
                this._TransactionDescription = value;
            }
        }

        /// <summary>
        /// Global unique identifier used to consistently identify/reference the specific entry across different situations.
        /// </summary>
        public Guid EntryGuid
        {
            get
            {
                return this._EntryGuid;
            }
            set
            {
                this._EntryGuid = value;
            }
        }

        /// <summary>
        /// ID of the journal entry type.
        /// </summary>
        public int JournalTypeId
        {
            get
            {
                return this._JournalTypeId;
            }
            set
            {
                this._JournalTypeId = value;
            }
        }

        /// <summary>
        /// Reference for the journal entry.. Can be used to group the transaction with others.
        /// </summary>
        public string ReferenceNumber
        {
            get
            {
                return this._ReferenceNumber;
            }
            set
            {
                this._ReferenceNumber = value;
            }
        }

        /// <summary>
        /// Date of the journal entry.
        /// </summary>
        public DateTime TransactionDate
        {
            get
            {
                return this._TransactionDate;
            }
            set
            {
                this._TransactionDate = value;
            }
        }

        /// <summary>
        /// Internal ID of the trial balance instance.
        /// </summary>
        public long TrialBalanceIntId
        {
            get
            {
                return this._TrialBalanceIntId;
            }
            set
            {
                this._TrialBalanceIntId = value;
            }
        }
    }
}
