using System;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions
{
    /// <summary>
    /// A specific sync exception that is triggered if the trial balance is in use.
    /// </summary>
    public class SyncTrialBalanceInUseException : Exception
    {
        /// <summary>
        /// The message comes from the resource text only; no details about who holds the trial
        /// balance are included.
        /// </summary>
        public SyncTrialBalanceInUseException() : base(Resources.TrialBalanceInUse) {}
    }
}
