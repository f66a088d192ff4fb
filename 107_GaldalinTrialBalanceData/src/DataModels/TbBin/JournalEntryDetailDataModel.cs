/*
 * Holds one journal entry detail row as plain mutable state. Each property reads or writes its own
 * backing field with no checks. TrialBalanceIntId and JournalEntryGuid have the same names and
 * types as on the header model.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class JournalEntryDetailDataModel
    {
        private long mTrialBalanceIntId;
        private int mJournalEntryDetailIntId;
        /// <summary>
        /// Until it is assigned, this stays Guid.Empty, and nothing here rejects that value.
        /// </summary>
        private Guid mJournalEntryGuid;
        private int mAccountIntId;
        /// <summary>
        /// Debit and Credit are separate fields with no rule tying them together, so a row can
        /// carry both amounts, neither, or negatives, exactly as set.
        /// </summary>
        private decimal mDebit;
        private decimal mCredit;
        private short mM3Type;
        private string mJournalEntryLink;
        private DateTime mLastUpdatedDtTm;

        public long TrialBalanceIntId { get { return this.mTrialBalanceIntId; } set { this.mTrialBalanceIntId = value; } }
        public int JournalEntryDetailIntId { get { return this.mJournalEntryDetailIntId; } set { this.mJournalEntryDetailIntId = value; } }
        public Guid JournalEntryGuid { get { return this.mJournalEntryGuid; } set { this.mJournalEntryGuid = value; } }
        public int AccountIntId { get { return this.mAccountIntId; } set { this.mAccountIntId = value; } }
        public decimal Debit { get { return this.mDebit; } set { this.mDebit = value; } }
        public decimal Credit { get { return this.mCredit; } set { this.mCredit = value; } }
        public short M3Type { get { return this.mM3Type; } set { this.mM3Type = value; } }
        public string JournalEntryLink { get { return this.mJournalEntryLink; } set { this.mJournalEntryLink = value; } }
        public DateTime LastUpdatedDtTm { get { return this.mLastUpdatedDtTm; } set { this.mLastUpdatedDtTm = value; } }
    }
}
