/*
 * Holds a binder, one of its trial balances and a journal entry type for a journal entry summary,
 * and tracks whether that trial balance may be edited. Assigning TrialBalance releases the
 * previous trial balance's live-edit share if it was editable. It then loads quick-link info for
 * the new one and asks the live-edit manager to share it; a refused share leaves the model
 * read-only. Dispose releases the current share and marks the model read-only, so a second call
 * does nothing more.
 */
using System;
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Infrastructure;
using PostSharp.Extensibility;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TBTaxLink;

namespace Galdalin.TrialBalance.BL.Models
{
    public class JournalEntrySummaryModel : IDisposable
    {
        public IBinderEntity Binder;

        private ITrialBalanceEntity _trialBalance;
        public ITrialBalanceEntity TrialBalance
        {
            get { return _trialBalance; }
            set
            {
                // The setter stores nothing itself; HandleTrialBalanceChanging assigns the backing
                // field after releasing the old share.
                HandleTrialBalanceChanging(_trialBalance, value);
            }
        }
        private IJournalEntryTypeEntity _journalEntryType;
        public IJournalEntryTypeEntity JournalEntryType
        {
            get { return _journalEntryType; }
            set { _journalEntryType = value; }
        }

        /// <summary>
        /// True when the trial balance entity is read-only, when the live-edit share was refused,
        /// or after Dispose; only while false is a share held that must be unloaded.
        /// </summary>
        private bool _isTrialBalanceReadOnly;
        public bool IsTrialBalanceReadOnly
        {
            get { return _isTrialBalanceReadOnly; } 
            private set { _isTrialBalanceReadOnly = value; }
        }

        private readonly ITBQuickLinkUpdate _tbQuickLinkUpdate;
        private readonly ITBLiveEditMgr _tbLiveEditMgr;

        public string BaseLink;

        public JournalEntrySummaryModel(ICommandContext commandContext, ITBLiveEditMgr tbLiveEditMgr, ITBQuickLinkUpdate tbQuickLinkUpdate, int journalEntryTypeId, string baseLink)
        {
            _tbLiveEditMgr = tbLiveEditMgr;
            _tbQuickLinkUpdate = tbQuickLinkUpdate;

            // Binder must be set before TrialBalance, because the setter path reads
            // Binder.BinderGuid.
            Binder = commandContext.Binder;
            TrialBalance = Binder.GetTrialBalance(commandContext.DefaultTrialBalanceWorkpaperGuid);

            // Null when no journal entry type of the loaded trial balance has the given id.
            JournalEntryType = TrialBalance.JournalEntryTypes.FirstOrDefault(jeType => jeType.JournalEntryTypeIntId == journalEntryTypeId);

            BaseLink = baseLink;
        }

        public void Dispose()
        {
            if (!IsTrialBalanceReadOnly)
            {
                _tbLiveEditMgr.ProcessUnloadShareTB(Binder.BinderGuid, TrialBalance.WorkpaperGuid);
            }

            IsTrialBalanceReadOnly = true;
        }

        private void HandleTrialBalanceChanging(ITrialBalanceEntity oldTrialBalance, ITrialBalanceEntity newTrialBalance)
        {
            // Assigning the same instance does nothing, so the share is not released and requested
            // again.
            if (oldTrialBalance == newTrialBalance)
                return;

            // The old value is null on first assignment, and a read-only one holds no share, so
            // unloading is skipped in both cases.
            if (oldTrialBalance != null && !IsTrialBalanceReadOnly)
            {
                _tbLiveEditMgr.ProcessUnloadShareTB(Binder.BinderGuid, oldTrialBalance.WorkpaperGuid);
            }
            _trialBalance = newTrialBalance;
            _tbQuickLinkUpdate.LoadQuickUpdateInfo(Binder.BinderGuid, _trialBalance.WorkpaperGuid);

            IsTrialBalanceReadOnly = _trialBalance.IsReadOnly;

            // Example: IsReadOnly false but ProcessComboBoxShareTB returns false gives
            // IsTrialBalanceReadOnly true.
            if(!IsTrialBalanceReadOnly)
            {
                IsTrialBalanceReadOnly = !_tbLiveEditMgr.ProcessComboBoxShareTB(Binder.BinderGuid, _trialBalance.WorkpaperGuid);
            }
        }

        public bool QuickLinkUpdateCheckCriteria()
        {
            // Any result other than Yes gives false.
            return _tbQuickLinkUpdate.CheckCriteria() == Infrastructure.GlobalEnums.EnumMessageResult.Yes;

        }
    }
}
