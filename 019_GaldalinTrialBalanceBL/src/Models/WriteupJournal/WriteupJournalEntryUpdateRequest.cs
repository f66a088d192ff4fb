/*
 * Plain property bag for changing one writeup journal entry. The entry is picked by binder, trial
 * balance and entry Guid, and the other fields hold its new account, amount, description, journal
 * type, reference number and date. It has no constructor, so every field starts at its type's
 * default until a caller assigns it.
 */
using System;

using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalEntryUpdateRequest
    {
        private BinderGuid _binderGuid;
        public BinderGuid BinderGuid
        {
            get { return _binderGuid; }
            set { _binderGuid = value; }
        }

        private TrialBalanceGuid _trialBalanceGuid;
        public TrialBalanceGuid TrialBalanceGuid
        {
            get { return _trialBalanceGuid; }
            set { _trialBalanceGuid = value; }
        }

        /// <summary>
        /// Nullable, so an unset account stays null and is never confused with an account whose id
        /// is 0.
        /// </summary>
        private int? _accountId;
        public int? AccountId
        {
            get { return _accountId; }
            set { _accountId = value; }
        }

        /// <summary>
        /// Decimal keeps base-ten money values exact, so 0.10 plus 0.20 comes out as exactly 0.30;
        /// the field starts at 0 until set.
        /// </summary>
        private decimal _amount;
        public decimal Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        /// <summary>
        /// Both string fields start null rather than empty until assigned.
        /// </summary>
        private string _transactionDecription;
        public string TransactionDecription
        {
            get { return _transactionDecription; }
            set { _transactionDecription = value; }
        }

        private Guid _entryGuid;
        public Guid EntryGuid
        {
            get { return _entryGuid; }
            set { _entryGuid = value; }
        }

        private int _journalTypeId;
        public int JournalTypeId
        {
            get { return _journalTypeId; }
            set { _journalTypeId = value; }
        }

        private string _referenceNumber;
        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set { _referenceNumber = value; }
        }

        /// <summary>
        /// Starts at DateTime.MinValue when no date is assigned.
        /// </summary>
        private DateTime _transactionDate;
        public DateTime TransactionDate
        {
            get { return _transactionDate; }
            set { _transactionDate = value; }
        }
    }
}
