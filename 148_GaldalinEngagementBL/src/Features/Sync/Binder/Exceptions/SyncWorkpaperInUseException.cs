using System;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions
{
    /// <summary>
    /// A specific sync exception that is triggered if a workpaper requested in the sync is in use.
    /// </summary>
    class SyncWorkpaperInUseException : Exception
    {
        /// <summary>
        /// The owner and computer arguments are accepted but do not appear in the message, which is
        /// the resource text only.
        /// </summary>
        public SyncWorkpaperInUseException(string owner, string ownerComputer) : base(Resources.WorkpaperInUse) {}
    }
}
