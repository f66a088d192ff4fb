/*
 * Holds one trial balance and one selected grid view for column setup, and keeps edit access to
 * that trial balance in step with a live edit manager. Assigning TrialBalance releases the
 * previous trial balance if it was editable. It then tries to gain edit access to the new one and
 * selects the view with the lowest Id. Dispose releases the share again.
 */
using PostSharp.Aspects;
using PostSharp.Extensibility;
using System;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models
{
    public class ColumnSetupModel : IDisposable
    {
        private ITrialBalanceEntity _trialBalance;
        private bool _isTrialBalanceReadOnly;
        /// <summary>
        /// Only the view Id is stored. Tbview looks it up in the current trial balance's views on
        /// every read, and returns null when no view has that Id.
        /// </summary>
        private int? _tbviewId;
        public IBalanceTypeEntity BalanceType;

        /// <summary>
        /// TrialBalance.
        /// </summary>
        public ITrialBalanceEntity TrialBalance
        {
            get { return _trialBalance; }
            set { HandleTrialBalanceChanging(value); }
        }

        /// <summary>
        /// TrialBalance is read only.
        /// </summary>
        public bool IsTrialBalanceReadOnly
        {
            get { return _isTrialBalanceReadOnly; }
            private set { _isTrialBalanceReadOnly = value; }
        }

        public ITbviewEntity Tbview
        {
            get
            {
                return _tbviewId == null || TrialBalance == null
                    ? null
                    : TrialBalance.Tbviews.FirstOrDefault(v => v.Id == _tbviewId);
            }
            set { _tbviewId = value == null ? null : (int?)value.Id; }
        }

        private ITBLiveEditMgr _liveEditMgr;

        public ColumnSetupModel(ICommandContext commandContext, ITBLiveEditMgr liveEditMgr, int viewListIntId)
        {
            // Set before the first TrialBalance assignment so that HandleTrialBalanceChanging does
            // not try to unload a previous trial balance, which is still null.
            IsTrialBalanceReadOnly = true;
            _liveEditMgr = liveEditMgr;
            TrialBalance = commandContext.Binder.GetTrialBalance(commandContext.DefaultTrialBalanceWorkpaperGuid);
            // Replaces the lowest-Id view picked by the setter with the requested view. If no view
            // has that Id, the lowest-Id view is used, and First throws when the trial balance has
            // no views.
            var tbview = TrialBalance.Tbviews.FirstOrDefault(v => v.Id == viewListIntId);
            if (tbview == null)
            {
                tbview = TrialBalance.Tbviews.OrderBy(vl => vl.Id).First();
            }
            Tbview = tbview;
        }

        public void Dispose()
        {
            if (_liveEditMgr != null)
            {
                _liveEditMgr.ProcessUnloadShareTB(_trialBalance.BinderGuid, _trialBalance.WorkpaperGuid);
                // Clearing the manager turns a second Dispose call into a no-op.
                _liveEditMgr = null;
            }
        }

        private void HandleTrialBalanceChanging(ITrialBalanceEntity newtrialbalance)
        {
            if (_trialBalance == newtrialbalance)
            {
                return;
            }
            if (!IsTrialBalanceReadOnly)
            {
                _liveEditMgr.ProcessUnloadShareTB(_trialBalance.BinderGuid, _trialBalance.WorkpaperGuid);
            }
            _trialBalance = newtrialbalance;
            IsTrialBalanceReadOnly = _trialBalance.IsReadOnly;
            if (!IsTrialBalanceReadOnly)
            {
                // The trial balance stays editable only if the manager grants the share. A refusal
                // leaves it read-only and skips Reset.
                IsTrialBalanceReadOnly = !_liveEditMgr.ProcessComboBoxShareTB(_trialBalance.BinderGuid, _trialBalance.WorkpaperGuid);
                if (!IsTrialBalanceReadOnly)
                {
                    _trialBalance.Reset();
                }
            }

            // Each switch of trial balance resets the selection to the view with the smallest Id.
            Tbview = (TrialBalance.Tbviews.OrderBy(vl => vl.Id)).First();
        }

    }
}
