using System;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Package.Exceptions
{
    /// <summary>
    /// A specific sync exception that is triggered if picking a new cfr is required during sync.
    /// </summary>
    public class SyncPickNewCfrException : Exception
    {
        #region Constructors and Destructors
        /// <summary>
        /// The message is supplied by the caller; no default text is set.
        /// </summary>
        public SyncPickNewCfrException(string message) : base(message) {}
        #endregion

    }
}
