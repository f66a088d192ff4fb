using System;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions
{
    /// <summary>
    /// Synchronization needs to be restarted.
    /// </summary>
    public class SyncRestartException : Exception
    {

        #region Constructors and Destructors
        /// <summary>
        /// Has no message; catching code acts on the exception type to start the sync again.
        /// </summary>
        public SyncRestartException() : base() {}
        #endregion

    }
}
