/*
 * Takes binder and workpaper locks through ResourceLock, turning a refused lock into an
 * ArgumentException so callers need not check return values.
 */
namespace Galdalin.TrialBalance.BL
{
    using Galdalin.CommonLibrary;

    public class Locks
    {
        public static void CreateBinderLock(System.Guid fileroomGuid, System.Guid binderGuid, string targetMachineName, string lockOwnerName, ResourceLock binderlock)
        {
            if (!binderlock.LockBinder(targetMachineName, fileroomGuid, binderGuid, lockOwnerName, ResourceLockAccess.ReadUpdateDelete, ResourceLockAccess.ReadUpdateDelete))
                throw new System.ArgumentException("The binder is already locked", "binderLockSuccess");
        }

        /// <summary>
        /// Locks the binder first; a refused binder lock throws before the workpaper lock is tried,
        /// while a refused workpaper lock throws with the binder lock already taken through
        /// binderlock.
        /// </summary>
        public static void CreateWorkpaperLock(System.Guid fileroomGuid, System.Guid binderGuid, System.Guid workpaperGuid, string targetMachineName, string lockOwnerName, ResourceLock binderlock, ResourceLock workpaperlock)
        {
            CreateBinderLock(fileroomGuid, binderGuid, targetMachineName, lockOwnerName, binderlock);

            if (!workpaperlock.LockWorkpaper(targetMachineName, fileroomGuid, binderGuid, workpaperGuid, lockOwnerName, 7, 1))
                throw new System.ArgumentException("The workpaper is already locked", "workpaperLockSuccess");
        }
    }
}
