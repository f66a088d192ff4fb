/*
 * Holds the trial balance, journal entry and entry type for a journal entry details view, and ties
 * edit sharing of the trial balance to this object's lifetime. Each assignment to TrialBalance,
 * the first one made in the constructor, releases the share on the previous trial balance, loads
 * quick-link update info and asks for a share on the new one. If the share is refused, the model
 * becomes read-only. Dispose releases the share unless the model is read-only.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.DataAccess.Sql;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalanceReporting.BindingModels;
using Galdalin.TrialBalance.BL.BindingModels;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TBTaxLink;

namespace Galdalin.TrialBalance.BL.Models
{
    public class JournalEntryDetailsModel : IJournalEntryDetailsModel, IDisposable
    {
        private ITrialBalanceEntity _trialBalance;
        private ITBLiveEditMgr _tbLiveEditorManager;
        private readonly TBQuickLinkUpdate _tbQuickLinkUpdate = new TBQuickLinkUpdate();

        public BinderGuid BinderGuid { get; private set; }

        public ITrialBalanceEntity TrialBalance
        {
            get { return _trialBalance; }
            // The value is never stored directly; the handler stores it and does the share release
            // and acquisition around it.
            set { HandleTrialBalanceGuidChanging(_trialBalance, value); }
        }

        public bool IsTrialBalanceReadOnly { get; set; }

        public IJournalEntryEntity JournalEntry { get; set; }

        public IJournalEntryTypeEntity JournalEntryType { get; set; }

        public string BaseLink { get; set; }

        public JournalEntryDetailsModel(ICommandContext commandContext, ITBLiveEditMgr tbLiveEditorManager, int journalEntryNumber, int journalEntryTypeId, string baseLink)
        {
            // The manager and BinderGuid must be set before TrialBalance is assigned, because its
            // setter passes both to the manager.
            _tbLiveEditorManager = tbLiveEditorManager;
            BinderGuid = commandContext.BinderGuid;
            TrialBalance = commandContext.Binder.GetTrialBalance(commandContext.DefaultTrialBalanceWorkpaperGuid);
            JournalEntry = TrialBalance.JournalEntries.FirstOrDefault(je => je.JournalEntryNo == journalEntryNumber);
            // When no entry has the given number, the type is looked up by id instead, so a new
            // entry still gets a type; either lookup can yield null.
            JournalEntryType = JournalEntry != null
                ? JournalEntry.JournalEntryType
                : TrialBalance.JournalEntryTypes.FirstOrDefault(jeType => jeType.JournalEntryTypeIntId == journalEntryTypeId);
            BaseLink = baseLink;
        }

        public void Dispose()
        {
            if (_tbLiveEditorManager != null)
            {
                // A read-only model never took a share, so only an editable one releases it;
                // clearing the manager makes a second Dispose do nothing.
                if (!IsTrialBalanceReadOnly)
                    _tbLiveEditorManager.ProcessUnloadShareTB(BinderGuid, TrialBalance.WorkpaperGuid);
                _tbLiveEditorManager = null;
            }
        }

        private void HandleTrialBalanceGuidChanging(ITrialBalanceEntity oldTrialBalance, ITrialBalanceEntity newTrialBalance)
        {
            // Reassigning the same instance keeps the current share and read-only state as they
            // are.
            if (ReferenceEquals(oldTrialBalance, newTrialBalance))
                return;

            if (oldTrialBalance != null && !IsTrialBalanceReadOnly)
                _tbLiveEditorManager.ProcessUnloadShareTB(BinderGuid, oldTrialBalance.WorkpaperGuid);

            _trialBalance = newTrialBalance;
            _tbQuickLinkUpdate.LoadQuickUpdateInfo(BinderGuid, _trialBalance.WorkpaperGuid);
            IsTrialBalanceReadOnly = _trialBalance.IsReadOnly;
            // An editable trial balance still becomes read-only here when the manager refuses the
            // share.
            if (!IsTrialBalanceReadOnly)
                IsTrialBalanceReadOnly = !_tbLiveEditorManager.ProcessComboBoxShareTB(BinderGuid, _trialBalance.WorkpaperGuid);
        }

        public bool QuickLinkUpdateCheckCriteria()
        {
            // Relies on the quick-link info loaded when TrialBalance was last set; true only for a
            // Yes result.
            return _tbQuickLinkUpdate.CheckCriteria() == GlobalEnums.EnumMessageResult.Yes;
        }
    }
}
