namespace Galdalin.TrialBalance.Data.Requests.WriteupJournal
{
    using System;

    /// <summary>
    /// Carries the fields for adding one write-up journal entry to a trial balance, and returns the
    /// new entry's identifiers through Results once the addition has run.
    /// </summary>
    public class WriteupJournalEntryAddDataRequest
    {
        private int _AccountIntId;
        private decimal _Amount;
        private string _Description;
        private string _JournalEntryCharNo;
        private string _Note;
        /// <summary>
        /// PeriodIntNo and PeriodTypeIntId default to zero when unset, because nothing here
        /// requires either to be given.
        /// </summary>
        private int _PeriodIntNo;
        private int _PeriodTypeIntId;
        /// <summary>
        /// DateTime is a value type, so an unset date reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _TransactionDate;
        private long _TrialBalanceIntId;
        private string _WorkpaperReference;
        private int _WriteUpJournalTypeIntId;
        /// <summary>
        /// The nested type is written out in full to avoid any clash with a RequestResult type in
        /// another namespace.
        /// </summary>
        private Galdalin.TrialBalance.Data.Requests.WriteupJournal.WriteupJournalEntryAddDataRequest.RequestResult _Results;

        public WriteupJournalEntryAddDataRequest()
        {
            // Results is created here so a caller can read Results.NewEntryId or NewEntryGuid
            // without a null check. Assigning null through the setter removes that guarantee.
            this.Results = new RequestResult();
        }

        /// <summary>
        /// Internal ID of the account that the journal entry is associated with.
        /// </summary>
        public int AccountIntId
        {
            get
            {
                return this._AccountIntId;
            }
            set
            {
                this._AccountIntId = value;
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
        /// Description of the counterpart of tris account used to store the value.
        /// </summary>
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }

        /// <summary>
        /// Text variable that can be used to group transactions.
        /// </summary>
        public string JournalEntryCharNo
        {
            get
            {
                return this._JournalEntryCharNo;
            }
            set
            {
                this._JournalEntryCharNo = value;
            }
        }

        /// <summary>
        /// Text note that can be associated with the transaction.
        /// </summary>
        public string Note
        {
            get
            {
                return this._Note;
            }
            set
            {
                this._Note = value;
            }
        }

        /// <summary>
        /// Int no of the period in which the transaction took place.
        /// </summary>
        public int PeriodIntNo
        {
            get
            {
                return this._PeriodIntNo;
            }
            set
            {
                this._PeriodIntNo = value;
            }
        }

        /// <summary>
        /// Int id of the period type associated to the transaction.
        /// </summary>
        public int PeriodTypeIntId
        {
            get
            {
                return this._PeriodTypeIntId;
            }
            set
            {
                this._PeriodTypeIntId = value;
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

        /// <summary>
        /// Char cross-reference text ref that can be used to populate the system field.
        /// </summary>
        public string WorkpaperReference
        {
            get
            {
                return this._WorkpaperReference;
            }
            set
            {
                this._WorkpaperReference = value;
            }
        }

        /// <summary>
        /// Int id associated to the journal entry type.
        /// </summary>
        public int WriteUpJournalTypeIntId
        {
            get
            {
                return this._WriteUpJournalTypeIntId;
            }
            set
            {
                this._WriteUpJournalTypeIntId = value;
            }
        }

        public Galdalin.TrialBalance.Data.Requests.WriteupJournal.WriteupJournalEntryAddDataRequest.RequestResult Results
        {
            get
            {
                return this._Results;
            }
            set
            {
                this._Results = value;
            }
        }

        /// <summary>
        /// Holds the identifiers of the entry that was added. Both stay at their defaults until
        /// something fills them after the addition.
        /// </summary>
        public class RequestResult
        {
            /// <summary>
            /// A value type, so before it is filled it reads as Guid.Empty rather than null.
            /// </summary>
            private Guid _NewEntryGuid;
            /// <summary>
            /// Nullable, so "no integer id assigned" reads as null instead of being confused with
            /// an id of zero.
            /// </summary>
            private int? _NewEntryId;

            public RequestResult()
            {
            }

            public Guid NewEntryGuid
            {
                get
                {
                    return this._NewEntryGuid;
                }
                set
                {
                    this._NewEntryGuid = value;
                }
            }

            public int? NewEntryId
            {
                get
                {
                    return this._NewEntryId;
                }
                set
                {
                    this._NewEntryId = value;
                }
            }
        }
    }
}
