// ResourceLock calls of 148's handlers that name no access (or no share access); 027's ResourceLock takes both.
// A binder lock taken with no access named is the edit lock 019's trial balance locks take (ReadUpdateDelete, shared
// the same way); a workpaper lock the one 019 and WorkpaperLockFactory take (access 7, share 1 in 019); an exclusive
// lock named with no share access shares nothing.
using System;
using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.BL
{
    internal static class ResourceLockOverloads
    {
        public static bool LockBinder(this ResourceLock resourceLock, string computer, Guid fileRoom, Guid binder, string owner)
        {
            return resourceLock.LockBinder(computer, fileRoom, binder, owner, ResourceLockAccess.ReadUpdateDelete, ResourceLockAccess.ReadUpdateDelete);
        }

        public static bool LockBinder(this ResourceLock resourceLock, string computer, Guid fileRoom, Guid binder, string owner, ResourceLockAccess access)
        {
            return resourceLock.LockBinder(computer, fileRoom, binder, owner, access, ResourceLockAccess.None);
        }

        public static bool LockWorkpaper(this ResourceLock resourceLock, string computer, Guid fileRoom, Guid binder, Guid workpaper, string owner)
        {
            return resourceLock.LockWorkpaper(computer, fileRoom, binder, workpaper, owner, (int)(ResourceLockAccess.Read | ResourceLockAccess.Write | ResourceLockAccess.Property), (int)ResourceLockAccess.Read);
        }
    }
}
