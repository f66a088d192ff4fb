/*
 * Carries one journal entry header as plain mutable state: every property passes straight through
 * to its backing field, and nothing checks ranges, nulls or formats. Its TrialBalanceIntId and
 * JournalEntryGuid pair also appears on the detail model. JournalEntryTypeIntId shares its name
 * and type with the key of the journal entry type model.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class JournalEntryHeaderDataModel
    {
        private long mTrialBalanceIntId;
        private Guid mJournalEntryGuid;
        /// <summary>
        /// Period type and period number are short values stored independently, and no check here
        /// limits a number to a valid range for its type.
        /// </summary>
        private short mPeriodTypeIntId;
        private short mPeriodIntNo;
        private int mJournalEntryTypeIntId;
        private int mJournalEntryNo;
        /// <summary>
        /// Left unassigned, TranDate and LastUpdatedDtTm hold DateTime.MinValue rather than null,
        /// since DateTime is a value type.
        /// </summary>
        private DateTime mTranDate;
        private string mDescription;
        private string mWorkpaperReference;
        /// <summary>
        /// The three rollforward flags are kept as strings, not booleans, so any text or null is
        /// accepted, and interpreting it falls to whatever code reads them.
        /// </summary>
        private string mRecurringOnRollforwardFlg;
        private string mReversingOnRollforwardFlg;
        private string mEmptyRecurringOnRollForwardFlg;
        private string mNote;
        private DateTime mLastUpdatedDtTm;

        public long TrialBalanceIntId { get { return this.mTrialBalanceIntId; } set { this.mTrialBalanceIntId = value; } }
        public Guid JournalEntryGuid { get { return this.mJournalEntryGuid; } set { this.mJournalEntryGuid = value; } }
        public short PeriodTypeIntId { get { return this.mPeriodTypeIntId; } set { this.mPeriodTypeIntId = value; } }
        public short PeriodIntNo { get { return this.mPeriodIntNo; } set { this.mPeriodIntNo = value; } }
        public int JournalEntryTypeIntId { get { return this.mJournalEntryTypeIntId; } set { this.mJournalEntryTypeIntId = value; } }
        public int JournalEntryNo { get { return this.mJournalEntryNo; } set { this.mJournalEntryNo = value; } }
        public DateTime TranDate { get { return this.mTranDate; } set { this.mTranDate = value; } }
        public string Description { get { return this.mDescription; } set { this.mDescription = value; } }
        public string WorkpaperReference { get { return this.mWorkpaperReference; } set { this.mWorkpaperReference = value; } }
        public string RecurringOnRollforwardFlg { get { return this.mRecurringOnRollforwardFlg; } set { this.mRecurringOnRollforwardFlg = value; } }
        public string ReversingOnRollforwardFlg { get { return this.mReversingOnRollforwardFlg; } set { this.mReversingOnRollforwardFlg = value; } }
        public string EmptyRecurringOnRollForwardFlg { get { return this.mEmptyRecurringOnRollForwardFlg; } set { this.mEmptyRecurringOnRollForwardFlg = value; } }
        public string Note { get { return this.mNote; } set { this.mNote = value; } }
        public DateTime LastUpdatedDtTm { get { return this.mLastUpdatedDtTm; } set { this.mLastUpdatedDtTm = value; } }
    }
}
