using System;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions
{
    /// <summary>
    /// An exception that is thrown if a workpaper conflict exists.
    /// </summary>
    class SyncWorkpaperConflictException : Exception
    {
        /// <summary>
        /// Has no message of its own, so only the exception type identifies the conflict.
        /// </summary>
        public SyncWorkpaperConflictException() : base() {}
    }
}
