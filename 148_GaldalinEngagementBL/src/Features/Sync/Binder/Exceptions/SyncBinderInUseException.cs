/*
 * Builds the in-use message once, at construction, from the lock holder's details. A known owner
 * gives the owner name, the computer in parentheses and one of two resource texts chosen by the
 * access and share flags; a null or empty owner gives a generic text.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions
{
    /// <summary>
    /// A specific sync exception that is triggered if the binder is in use.
    /// </summary>
    public class SyncBinderInUseException : Exception
    {
        public SyncBinderInUseException(string owner, string ownerComputer, int access, int shareAccess)
            : base(GetErrorMessage(owner, ownerComputer, access, shareAccess))
        {}

        static string GetErrorMessage(string owner, string ownerComputer, int access, int shareAccess)
        {
            if (!string.IsNullOrEmpty(owner))
            {
                if (!IsSyncLock(access, shareAccess))
                    return owner + " (on " + ownerComputer + ") " + Resources.BinderInUseByKnownUser;
                else
                    return owner + " (on " + ownerComputer + ") " + Resources.BinderInUseByKnownUserForSync;
            }
            return Resources.BinderInUseByUnknownUser;
        }
        static bool IsSyncLock(int access, int shareAccess)
        {
            const int FILE_SHARE_READ = 0x1;
            // Example: access 8 with shareAccess 0 counts as a sync lock, while shareAccess 3 has
            // the FILE_SHARE_READ bit set and does not.
            return access == 8 && (shareAccess & FILE_SHARE_READ) == 0;
        }
    }
}
