using PostSharp.Extensibility;
using Galdalin.TrialBalance.Data;
using System;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.DataModels;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    /// <summary>
    /// Holds one fund of a trial balance, with its numeric and character ids, type, optional
    /// subtype, sequence and timestamps. No property checks or converts its value, so any
    /// consistency between the fields has to be kept by the code that fills them.
    /// </summary>
    public class FundDataModel
    {
        /// <summary>
        /// Trial Balance Int Id
        /// </summary>
        long m_TrialBalanceIntId;

        /// <summary>
        /// Fund; Int Id
        /// </summary>
        int m_FundIntId;

        /// <summary>
        /// Fund; Char Id
        /// </summary>
        string m_FundCharId;

        /// <summary>
        /// Description
        /// </summary>
        string m_Description;

        /// <summary>
        /// Fund Sub Type; Int Id
        /// </summary>
        Nullable<int> m_FundSubTypeIntId;

        /// <summary>
        /// Fund Type; Int Id
        /// </summary>
        int m_FundTypeIntId;

        /// <summary>
        /// Sequence
        /// </summary>
        int m_Sequence;

        /// <summary>
        /// Created Dt Tm
        /// </summary>
        DateTime m_CreatedDtTm;

        /// <summary>
        /// Last Updated DtTm
        /// </summary>
        DateTime m_LastUpdatedDtTm;

        #region Accessors

        /// <summary>
        /// Trial Balance Int Id
        /// </summary>
        public long TrialBalanceIntId
        {
            get { return m_TrialBalanceIntId; }
            set { m_TrialBalanceIntId = value; }
        }

        /// <summary>
        /// Fund; Int Id
        /// </summary>
        public int FundIntId
        {
            get { return m_FundIntId; }
            set { m_FundIntId = value; }
        }

        /// <summary>
        /// Fund; Char Id
        /// </summary>
        public string FundCharId
        {
            get { return m_FundCharId; }
            set { m_FundCharId = value; }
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
        /// Fund Sub Type; Int Id
        /// </summary>
        public Nullable<int> FundSubTypeIntId
        {
            // Null means the fund has no subtype. Code that reads this has to handle null instead
            // of treating it as zero.
            get { return m_FundSubTypeIntId; }
            set { m_FundSubTypeIntId = value; }
        }

        /// <summary>
        /// Fund Type; Int Id
        /// </summary>
        public int FundTypeIntId
        {
            get { return m_FundTypeIntId; }
            set { m_FundTypeIntId = value; }
        }

        /// <summary>
        /// Sequence
        /// </summary>
        public int Sequence
        {
            // Sequence is stored as given. Nothing here keeps it unique or in a contiguous run, so
            // two funds can hold the same number.
            get { return m_Sequence; }
            set { m_Sequence = value; }
        }

        /// <summary>
        /// Created Dt Tm
        /// </summary>
        public DateTime CreatedDtTm
        {
            // Both timestamps default to DateTime.MinValue when never set. The setters do not keep
            // the last update at or after the creation time.
            get { return m_CreatedDtTm; }
            set { m_CreatedDtTm = value; }
        }

        /// <summary>
        /// Last Updated DtTm
        /// </summary>
        public DateTime LastUpdatedDtTm
        {
            get { return m_LastUpdatedDtTm; }
            set { m_LastUpdatedDtTm = value; }
        }

        #endregion
    }
}
