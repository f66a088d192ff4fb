/*
 * Holds a marked text together with spid and the time it was last updated, as three fields exposed
 * through pass-through properties with no checks.
 */
namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    using System;

    public class TransactionMarkDataModel
    {
        private int m_spid;

        private string m_MarkedText;

        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        private DateTime m_LastUpdatedDtTm;

        public int spid
        {
            get { return this.m_spid; }
            set { this.m_spid = value; }
        }

        public string MarkedText
        {
            get { return this.m_MarkedText; }
            set { this.m_MarkedText = value; }
        }

        public DateTime LastUpdatedDtTm
        {
            get { return this.m_LastUpdatedDtTm; }
            set { this.m_LastUpdatedDtTm = value; }
        }
    }
}
