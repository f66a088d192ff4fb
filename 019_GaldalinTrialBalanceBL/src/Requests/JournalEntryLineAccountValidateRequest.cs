/*
 * Bundles a binder, a workpaper, a journal entry Guid and two int ids as inputs, with a
 * ValidationResult field for the outcome. The inputs sit behind pass-through properties, but
 * Result is a bare public field that the class never sets.
 */
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class JournalEntryLineAccountValidateRequest
    {
        private BinderGuid m_BinderGuid;
        private WorkpaperGuid m_WorkpaperGuid;
        private Guid m_JournalEntryGuid;
        /// <summary>
        /// Id and AccountId are separate ints, and nothing here checks them against each other or
        /// against any range.
        /// </summary>
        private int m_Id;
        private int m_AccountId;
        /// <summary>
        /// Starts null until a caller assigns it, so it must be null-checked before use.
        /// </summary>
        public ValidationResult Result;

        public BinderGuid BinderGuid
        {
            get => m_BinderGuid;
            set => m_BinderGuid = value;
        }
        public WorkpaperGuid WorkpaperGuid
        {
            get => m_WorkpaperGuid;
            set => m_WorkpaperGuid = value;
        }
        public Guid JournalEntryGuid 
        { 
            get => m_JournalEntryGuid; 
            set => m_JournalEntryGuid = value; 
        }
        public int Id 
        { 
            get => m_Id; 
            set => m_Id = value; 
        }
        public int AccountId 
        { 
            get => m_AccountId; 
            set => m_AccountId = value; 
        }
    }
}
