using PostSharp.Extensibility;
using Galdalin.TrialBalance.Data;
using System;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.DataModels;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    /// <summary>
    /// Record for one foreign exchange rate kind. Its trial balance id is an int, while the
    /// division and fund records hold a long, so a larger id cannot be stored here.
    /// </summary>
    public class ForeignCurrencyExchangeRateTypeDataModel
    {
        /// <summary>
        /// Foreign Currency Exchange Rate Type; Int Id
        /// </summary>
        long m_ForeignCurrencyExchangeRateTypeIntId;

        /// <summary>
        /// Trial Balance Int Id
        /// </summary>
        int m_TrialBalanceIntId;

        /// <summary>
        /// Description
        /// </summary>
        string m_Description;

        /// <summary>
        /// Last Updated DtTm
        /// </summary>
        DateTime m_LastUpdatedDtTm;

        #region Accessors

        /// <summary>
        /// Foreign Currency Exchange Rate Type; Int Id
        /// </summary>
        public long ForeignCurrencyExchangeRateTypeIntId
        {
            get { return m_ForeignCurrencyExchangeRateTypeIntId; }
            set { m_ForeignCurrencyExchangeRateTypeIntId = value; }
        }

        /// <summary>
        /// Trial Balance Int Id
        /// </summary>
        public int TrialBalanceIntId
        {
            get { return m_TrialBalanceIntId; }
            set { m_TrialBalanceIntId = value; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// Last Updated DtTm
        /// </summary>
        public DateTime LastUpdatedDtTm
        {
            // A DateTime that is never set keeps its default, DateTime.MinValue, and the setter
            // accepts any value, so nothing checks that the time was recorded.
            get { return m_LastUpdatedDtTm; }
            set { m_LastUpdatedDtTm = value; }
        }

        #endregion
    }
}
