/*
 * Carries one detail row of weighted-average currency exchange-rate data for a trial balance,
 * exposing each column as a get/set property over a private field. No property is computed from
 * another, so rates and amounts keep exactly the values assigned to them.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class WeightedAverageCurrenyExchangeRateDetailDataModel
    {
		/// <summary>
		/// Leaves every field at its type default: the ids and amounts are 0 and both dates are
		/// DateTime.MinValue.
		/// </summary>
		public WeightedAverageCurrenyExchangeRateDetailDataModel()
		{
		}
        private long trialBalanceIntId;
        public long TrialBalanceIntId
        {
            get
            {
                return this.trialBalanceIntId;
            }
            set
            {
                this.trialBalanceIntId = value;
            }
        }
        /// <summary>
        /// This id is an int, unlike the long TrialBalanceIntId, so it tops out at 2,147,483,647.
        /// </summary>
        private int weightedAverageCurrencyExchangeRateDetailIntId;
        public int WeightedAverageCurrencyExchangeRateDetailIntId
        {
            get
            {
                return this.weightedAverageCurrencyExchangeRateDetailIntId;
            }
            set
            {
                this.weightedAverageCurrencyExchangeRateDetailIntId = value;
            }
        }
        private int currentExchangeRateIntId;
        public int CurrentExchangeRateIntId
        {
            get
            {
                return this.currentExchangeRateIntId;
            }
            set
            {
                this.currentExchangeRateIntId = value;
            }
        }
        private DateTime transactionDt;
        public DateTime TransactionDt
        {
            get
            {
                return this.transactionDt;
            }
            set
            {
                this.transactionDt = value;
            }
        }
        /// <summary>
        /// Single keeps about seven significant decimal digits, so large or finely split values are
        /// rounded when assigned; for example, 16777217 is stored as 16777216.
        /// </summary>
        private Single foreignCurrencyTranslationFloatRate;
        public Single ForeignCurrencyTranslationFloatRate
        {
            get
            {
                return this.foreignCurrencyTranslationFloatRate;
            }
            set
            {
                this.foreignCurrencyTranslationFloatRate = value;
            }
        }
        private Single transactionFloatAmount;
        public Single TransactionFloatAmount
        {
            get
            {
                return this.transactionFloatAmount;
            }
            set
            {
                this.transactionFloatAmount = value;
            }
        }
        /// <summary>
        /// This amount is set independently of TransactionFloatAmount and
        /// ForeignCurrencyTranslationFloatRate; the class never derives it from them.
        /// </summary>
        private Single exchangeFloatAmount;
        public Single ExchangeFloatAmount
        {
            get
            {
                return this.exchangeFloatAmount;
            }
            set
            {
                this.exchangeFloatAmount = value;
            }
        }
        /// <summary>
        /// The value is stored exactly as given, with no time-zone conversion.
        /// </summary>
        private DateTime latImportedDateTime;
        public DateTime LatImportedDateTime
        {
            get
            {
                return this.latImportedDateTime;
            }
            set
            {
                this.latImportedDateTime = value;
            }
        }
    }
}
