using PostSharp.Extensibility;
using Galdalin.TrialBalance.Data;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.DataModels;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    /// <summary>
    /// Holds one division row of a trial balance, keyed by the trial balance id and division id.
    /// The properties only read and write their fields and check nothing, so values, including a
    /// null name, are stored as given.
    /// </summary>
    public class DivisionDataModel
    {
        /// <summary>
        /// Trial Balance Int Id
        /// </summary>
        long m_TrialBalanceIntId;

        /// <summary>
        /// Division; Int Id
        /// </summary>
        int m_DivisionIntId;

        /// <summary>
        /// Name
        /// </summary>
        string m_Name;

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
        /// Division; Int Id
        /// </summary>
        public int DivisionIntId
        {
            get { return m_DivisionIntId; }
            set { m_DivisionIntId = value; }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        #endregion
    }
}
