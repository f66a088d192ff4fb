using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    /// <summary>
    /// Holds one account's figures for one period of one trial balance under each alternative
    /// basis. Every amount is a separate settable decimal, and nothing here ties a balance to its
    /// journal entries.
    /// </summary>
    public class OtherBalanceDataModel
    {

        private long dfmCol_TrialBalanceIntId;
        /// <summary>
        /// Gets or sets the TrialBalanceIntId property.
        /// </summary>
        public long TrialBalanceIntId
        {
            get
            {
                return this.dfmCol_TrialBalanceIntId;
            }
            set
            {
                this.dfmCol_TrialBalanceIntId = value;
            }
        }

        /// <summary>
        /// PeriodTypeIntId and PeriodIntNo are shorts, which limits each to 32767. Widening the
        /// column type means changing every caller that passes a short.
        /// </summary>
        private short dfmCol_PeriodTypeIntId;
        /// <summary>
        /// Gets or sets the PeriodTypeIntId property.
        /// </summary>
        public short PeriodTypeIntId
        {
            get
            {
                return this.dfmCol_PeriodTypeIntId;
            }
            set
            {
                this.dfmCol_PeriodTypeIntId = value;
            }
        }

        private short dfmCol_PeriodIntNo;
        /// <summary>
        /// Gets or sets the PeriodIntNo property.
        /// </summary>
        public short PeriodIntNo
        {
            get
            {
                return this.dfmCol_PeriodIntNo;
            }
            set
            {
                this.dfmCol_PeriodIntNo = value;
            }
        }

        /// <summary>
        /// AccountIntId is an int, matching the mapping record, so the two records can be joined on
        /// this value without a cast.
        /// </summary>
        private int dfmCol_AccountIntId;
        /// <summary>
        /// Gets or sets the AccountIntId property.
        /// </summary>
        public int AccountIntId
        {
            get
            {
                return this.dfmCol_AccountIntId;
            }
            set
            {
                this.dfmCol_AccountIntId = value;
            }
        }

        /// <summary>
        /// Each basis pairs a journal-entries amount with a balance amount. A new instance starts
        /// both at 0m, so 0 cannot be told apart from a figure that was never loaded.
        /// </summary>
        private decimal dfmCol_StateTaxJournalEntries;
        /// <summary>
        /// Gets or sets the StateTaxJournalEntries property.
        /// </summary>
        public decimal StateTaxJournalEntries
        {
            get
            {
                return this.dfmCol_StateTaxJournalEntries;
            }
            set
            {
                this.dfmCol_StateTaxJournalEntries = value;
            }
        }

        /// <summary>
        /// The balance is stored as given, not computed. Changing StateTaxJournalEntries from 100
        /// to 150 leaves StateTaxBalance unchanged until the caller sets it too.
        /// </summary>
        private decimal dfmCol_StateTaxBalance;
        /// <summary>
        /// Gets or sets the StateTaxBalance property.
        /// </summary>
        public decimal StateTaxBalance
        {
            get
            {
                return this.dfmCol_StateTaxBalance;
            }
            set
            {
                this.dfmCol_StateTaxBalance = value;
            }
        }

        private decimal dfmCol_ProposedJournalEntries;
        /// <summary>
        /// Gets or sets the ProposedJournalEntries property.
        /// </summary>
        public decimal ProposedJournalEntries
        {
            get
            {
                return this.dfmCol_ProposedJournalEntries;
            }
            set
            {
                this.dfmCol_ProposedJournalEntries = value;
            }
        }

        /// <summary>
        /// The proposed basis follows the same rule. ProposedBalance is never derived from
        /// ProposedJournalEntries inside this class.
        /// </summary>
        private decimal dfmCol_ProposedBalance;
        /// <summary>
        /// Gets or sets the ProposedBalance property.
        /// </summary>
        public decimal ProposedBalance
        {
            get
            {
                return this.dfmCol_ProposedBalance;
            }
            set
            {
                this.dfmCol_ProposedBalance = value;
            }
        }

        private decimal dfmCol_IFRSJournalEntries;
        /// <summary>
        /// Gets or sets the IFRSJournalEntries property.
        /// </summary>
        public decimal IFRSJournalEntries
        {
            get
            {
                return this.dfmCol_IFRSJournalEntries;
            }
            set
            {
                this.dfmCol_IFRSJournalEntries = value;
            }
        }

        /// <summary>
        /// The IFRS balance is stored independently of IFRSJournalEntries in the same way.
        /// </summary>
        private decimal dfmCol_IFRSBalance;
        /// <summary>
        /// Gets or sets the IFRSBalance property.
        /// </summary>
        public decimal IFRSBalance
        {
            get
            {
                return this.dfmCol_IFRSBalance;
            }
            set
            {
                this.dfmCol_IFRSBalance = value;
            }
        }


        /// <summary>
        /// The three user-defined bases, One, Two and Three, each have their own entries and
        /// balance fields. Code that handles one basis must be repeated or parameterised for all
        /// three.
        /// </summary>
        private decimal dfmCol_OtherJournalEntriesOne;
        /// <summary>
        /// Gets or sets the OtherJournalEntriesOne property.
        /// </summary>
        public decimal OtherJournalEntriesOne
        {
            get
            {
                return this.dfmCol_OtherJournalEntriesOne;
            }
            set
            {
                this.dfmCol_OtherJournalEntriesOne = value;
            }
        }

        private decimal dfmCol_OtherBalanceOne;
        /// <summary>
        /// Gets or sets the OtherBalanceOne property.
        /// </summary>
        public decimal OtherBalanceOne
        {
            get
            {
                return this.dfmCol_OtherBalanceOne;
            }
            set
            {
                this.dfmCol_OtherBalanceOne = value;
            }
        }

        private decimal dfmCol_OtherJournalEntriesTwo;
        /// <summary>
        /// Gets or sets the OtherJournalEntriesTwo property.
        /// </summary>
        public decimal OtherJournalEntriesTwo
        {
            get
            {
                return this.dfmCol_OtherJournalEntriesTwo;
            }
            set
            {
                this.dfmCol_OtherJournalEntriesTwo = value;
            }
        }

        private decimal dfmCol_OtherBalanceTwo;
        /// <summary>
        /// Gets or sets the OtherBalanceTwo property.
        /// </summary>
        public decimal OtherBalanceTwo
        {
            get
            {
                return this.dfmCol_OtherBalanceTwo;
            }
            set
            {
                this.dfmCol_OtherBalanceTwo = value;
            }
        }

        private decimal dfmCol_OtherJournalEntriesThree;
        /// <summary>
        /// Gets or sets the OtherJournalEntriesThree property.
        /// </summary>
        public decimal OtherJournalEntriesThree
        {
            get
            {
                return this.dfmCol_OtherJournalEntriesThree;
            }
            set
            {
                this.dfmCol_OtherJournalEntriesThree = value;
            }
        }

        private decimal dfmCol_OtherBalanceThree;
        /// <summary>
        /// Gets or sets the OtherBalanceThree property.
        /// </summary>
        public decimal OtherBalanceThree
        {
            get
            {
                return this.dfmCol_OtherBalanceThree;
            }
            set
            {
                this.dfmCol_OtherBalanceThree = value;
            }
        }

        /// <summary>
        /// The imported balances are held apart from OtherBalanceOne through OtherBalanceThree. An
        /// import can write here without overwriting the balance the user keeps for the same basis.
        /// </summary>
        private decimal dfmCol_OtherImportedBalanceOne;
        /// <summary>
        /// Gets or sets the OtherImportedBalanceOne property.
        /// </summary>
        public decimal OtherImportedBalanceOne
        {
            get
            {
                return this.dfmCol_OtherImportedBalanceOne;
            }
            set
            {
                this.dfmCol_OtherImportedBalanceOne = value;
            }
        }

        private decimal dfmCol_OtherImportedBalanceTwo;
        /// <summary>
        /// Gets or sets the OtherImportedBalanceTwo property.
        /// </summary>
        public decimal OtherImportedBalanceTwo
        {
            get
            {
                return this.dfmCol_OtherImportedBalanceTwo;
            }
            set
            {
                this.dfmCol_OtherImportedBalanceTwo = value;
            }
        }

        private decimal dfmCol_OtherImportedBalanceThree;
        /// <summary>
        /// Gets or sets the OtherImportedBalanceThree property.
        /// </summary>
        public decimal OtherImportedBalanceThree
        {
            get
            {
                return this.dfmCol_OtherImportedBalanceThree;
            }
            set
            {
                this.dfmCol_OtherImportedBalanceThree = value;
            }
        }

        /// <summary>
        /// An unset instance reads DateTime.MinValue. The setters never stamp this value, so
        /// callers that change an amount must set it themselves.
        /// </summary>
        private DateTime dfmCol_LastUpdatedDtTm;
        /// <summary>
        /// Gets or sets the LastUpdatedDtTm property.
        /// </summary>
        public DateTime LastUpdatedDtTm
        {
            get
            {
                return this.dfmCol_LastUpdatedDtTm;
            }
            set
            {
                this.dfmCol_LastUpdatedDtTm = value;
            }
        }

    }
}
