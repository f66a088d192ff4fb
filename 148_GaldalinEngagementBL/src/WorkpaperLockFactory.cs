/*
 * Builds a ResourceLock on a workpaper for the staff member of the current session. It uses the
 * session's SQL machine and file room along with the workpaper's binder guid and workpaper guid.
 */
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Data;

namespace Galdalin.Engagement.BL
{
    public class WorkpaperLockFactory
    {
        public static ResourceLock CreateWorkpaperLock(IWorkpaperEntity workpaper)
        {
            // The context is disposed when the method returns. Only the string form of the staff
            // lookup goes into the lock.
            using (var ctx = Context.Instance)
            {
                var staff = ctx.GetStaff(CurrentWmSession.StaffGuid);
                var workpaperLock = new ResourceLock();
                workpaperLock.LockWorkpaper(
                    CurrentWmDataSession.SqlMachineName,
                    CurrentWmSession.FileRoomGuid,
                    workpaper.Binder.BinderGuid,
                    workpaper.WorkpaperGuid,
                    staff.ToString(),
                    3,
                    1
                    );
                return workpaperLock;
            }
        }
    }
}
