using Galdalin.TrialBalance.Data.DALModels.TbBin;
using Galdalin.TrialBalance.Data.DataModels.Common;
using Galdalin.TrialBalance.Data.TbActionRequestDataModels;
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
	/// <summary>
	/// Data model for the value of the WriteUpYearBeginningBalance column.
	/// </summary>
	public class WriteUpYearBeginningBalanceDataModel
	{
        #region Private members

        /// <summary>
        /// A row is addressed by the pair of trial balance id and account id; this class holds one
        /// balance per pair and does not check that either id is set.
        /// </summary>
        private long _trialBalanceIntId;
		private int _accountIntId;
        /// <summary>
        /// Decimal keeps the balance exact in base ten, so sums of amounts such as 0.10 + 0.20 give
        /// exactly 0.30 with no rounding drift.
        /// </summary>
        private decimal _balance;
		private DateTime _lastUpdatedDtTm;

		#endregion

		#region Properties

		/// <summary>
		/// The value of the TrialBalanceIntId column.
		/// </summary>
		public long TrialBalanceIntId
		{
			get { return _trialBalanceIntId; }
			set { _trialBalanceIntId = value; }
		}

		/// <summary>
		/// The value of the AccountIntId column.
		/// </summary>
		public int AccountIntId
		{
			get { return _accountIntId; }
			set { _accountIntId = value; }
		}

        /// <summary>
        /// The value of the Balance column.
        /// </summary>
        public decimal Balance
        {
            get { return _balance; }
            set { _balance = value; }
        }

        /// <summary>
        /// The value of the LastUpdatedDtTm column.
        /// </summary>
        public DateTime LastUpdatedDtTm
		{
			get { return _lastUpdatedDtTm; }
			set { _lastUpdatedDtTm = value; }
		}

        #endregion
    }
}
