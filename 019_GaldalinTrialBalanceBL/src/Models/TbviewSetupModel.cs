/*
 * Wraps one trial balance for grid view setup. It exposes whether the trial balance can be edited
 * and its views sorted by name, all captured once in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models
{
    public class TbviewSetupModel : ITbviewSetupModel
    {
        private ITrialBalanceEntity _trialBalance;
        private bool _isTrialBalanceEditable;
        private IEnumerable<ITbviewEntity> _tbviews;


        /// <summary>
        /// TrialBalance.
        /// </summary>
        public ITrialBalanceEntity TrialBalance
        {
            get { return _trialBalance; }
            set { _trialBalance = value; }
        }

        /// <summary>
        /// TrialBalance is not read only.
        /// </summary>
        public bool IsTrialBalanceEditable
        {
            get { return _isTrialBalanceEditable; }
            private set { _isTrialBalanceEditable = value; }
        }

        /// <summary>
        /// All Grid Views associated with the selected TrialBalance.
        /// </summary>
        public IEnumerable<ITbviewEntity> Tbviews
        {
            get { return _tbviews; }
            private set { _tbviews = value; }
        }

        public TbviewSetupModel(ITrialBalanceEntity trialBalance)
        {
            TrialBalance = trialBalance;
            // Editability is read once here. A later change to the trial balance's read-only
            // state, or a new TrialBalance assignment, does not update it.
            IsTrialBalanceEditable = !TrialBalance.IsReadOnly;
            // ToList takes a snapshot, so views added to or removed from the trial balance
            // afterwards are not reflected in Tbviews.
            Tbviews = TrialBalance.Tbviews.OrderBy(vl => vl.Name).ToList();
        }

    }
}
