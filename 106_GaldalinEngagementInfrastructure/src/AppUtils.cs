/*
 * Uses named mutexes to check whether other instances are running. IsEngagementRunning and
 * IsCurrentAppRunning try to take a mutex at once and report "already running" when the helper
 * returns null. Any mutex they do get is kept in a static field. IsAdminRunning only checks
 * whether its mutex is available and keeps nothing.
 */
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Extensions;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Win32Api;

namespace Galdalin.Engagement.Infrastructure
{
    public class AppUtils
    {
        private const string WmMutexName = @"{7FC705EC-E9E9-4E04-B776-9E3DE0C334A4}";
        private const string AdminMutexName = @"{490D93D1-D1D1-49AF-A020-5ABEFAA27AA7}";

        private static Mutex _mtxWmMutex;
        private static Mutex _currentAppMutex;

        public static bool IsEngagementRunning()
        {
            // The mutex is kept in a static field, so the reference lives as long as the process.
            _mtxWmMutex = MutexHelper.AcquireMutexImmediately(WmMutexName);
            return _mtxWmMutex == null;
        }

        public static bool IsAdminRunning()
        {
            return !MutexHelper.IsMutexAvailable(AdminMutexName);
        }

        public static bool IsCurrentAppRunning(string currentAppMutexName)
        {
            _currentAppMutex = MutexHelper.AcquireMutexImmediately(currentAppMutexName);
            return _currentAppMutex == null;
        }
    }
}
