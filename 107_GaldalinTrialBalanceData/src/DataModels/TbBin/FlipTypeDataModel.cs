using PostSharp.Extensibility;
using Galdalin.TrialBalance.Data;
using System;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.DataModels;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    /// <summary>
    /// Record for one kind of balance sign reversal. Its id is a short, so values set here must fit
    /// in 16 bits. The description is stored as given and may be null.
    /// </summary>
    public class FlipTypeDataModel
    {
        /// <summary>
        /// Flip Type; Int Id
        /// </summary>
        short m_FlipTypeIntId;

        /// <summary>
        /// Flip Type Description
        /// </summary>
        string m_FlipTypeDescription;

        #region Accessors

        /// <summary>
        /// Flip Type; Int Id
        /// </summary>
        public short FlipTypeIntId
        {
            get { return m_FlipTypeIntId; }
            set { m_FlipTypeIntId = value; }
        }

        /// <summary>
        /// Flip Type Description
        /// </summary>
        public string FlipTypeDescription
        {
            get { return m_FlipTypeDescription; }
            set { m_FlipTypeDescription = value; }
        }

        #endregion

    }
}
