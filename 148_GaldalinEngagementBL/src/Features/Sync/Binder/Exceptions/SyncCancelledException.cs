/*
 * Exception whose message is supplied by the caller; it adds nothing else to Exception.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions
{
    public class SyncCancelledException : Exception
    {
        #region Constructors and Destructors
        public SyncCancelledException(string message) : base(message) {}
        #endregion

    }
}
