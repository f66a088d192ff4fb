/*
 * Pairs a trial balance with a journal entry identifier; both properties only pass values through
 * their backing fields.
 */
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class JournalEntryDeleteRequest
    {
        private TrialBalanceGuid m_TrialBalanceGuid;
        /// <summary>
        /// A plain System.Guid, unlike the trial balance identifier, which uses its own typed
        /// wrapper.
        /// </summary>
        private Guid m_JournalEntryGuid;

        public TrialBalanceGuid TrialBalanceGuid 
        { 
            get => m_TrialBalanceGuid; 
            set => m_TrialBalanceGuid = value; 
        }
        public Guid JournalEntryGuid 
        { 
            get => m_JournalEntryGuid; 
            set => m_JournalEntryGuid = value; 
        }
    }
}
