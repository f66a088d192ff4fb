/*
 * Pairs an lfrguid with a staffguid as two settable Guid properties; neither is checked, so
 * duplicate or unset pairs pass through.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class StaffBuddy
    {
        private Guid m_lfrguid;

        public Guid lfrguid
        {
            get => m_lfrguid;
            set => m_lfrguid = value;
        }

        private Guid m_staffguid;

        public Guid staffguid
        {
            get => m_staffguid;
            set => m_staffguid = value;
        }
    }
}
