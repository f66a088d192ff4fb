using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    /// <summary>
    /// Links one account to one reporting group within a trial balance. No setter validates its
    /// input, so zero, negative or repeated ids are stored as given.
    /// </summary>
    public class MapAccountGroupingDataModel
    {

        /// <summary>
        /// The trial balance id is a long here but the grouping and account ids are int. A value
        /// copied between them needs an explicit cast and can overflow.
        /// </summary>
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

        private int dfmCol_GroupingIntId;
        /// <summary>
        /// Gets or sets the GroupingIntId property.
        /// </summary>
        public int GroupingIntId
        {
            get
            {
                return this.dfmCol_GroupingIntId;
            }
            set
            {
                this.dfmCol_GroupingIntId = value;
            }
        }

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
        /// An unset instance reads DateTime.MinValue. The setter never updates this value, so the
        /// caller has to set it.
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
