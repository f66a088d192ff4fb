/*
 * Runs the process as an out-of-process COM server on its main thread. Run calls PreMessageLoop to
 * register four class factories in a suspended state and then resume them together, pumps Windows
 * messages until WM_QUIT arrives, and then PostMessageLoop revokes the registrations and stops the
 * collection timer. The lock count kept by Lock and Unlock is the shutdown signal: when Unlock
 * brings it to zero it posts WM_QUIT to the thread recorded in PreMessageLoop. A single instance
 * is created by the static constructor and reached through Instance.
 */
using System;
using System.Threading;

using PostSharp.Patterns.Diagnostics;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Win32Api;

namespace Galdalin.TrialBalance.ComServer32
{
    internal sealed class ExeComServer
    {
        /// <summary>
        /// Guards only the check and set of _bRunning in Run.
        /// </summary>
        private readonly object _syncRoot;
        private bool _bRunning;
        /// <summary>
        /// Registration cookies from CoRegisterClassObject; zero means no registration is held.
        /// </summary>
        private uint _cookieSyvofenImportServer;
        private uint _cookieCsaImportServer;
        private uint _cookieTickmarkDataServer;
        private uint _cookieAoptxQueriesServer;
        /// <summary>
        /// Changed only through Interlocked in Lock and Unlock.
        /// </summary>
        private int _nLockCnt;
        /// <summary>
        /// Thread that runs the message loop, and the target of the WM_QUIT that Unlock posts.
        /// </summary>
        private uint _nMainThreadId;
        private Timer _timer;

        /// <summary>
        /// Static instance.  Force creation on launch.
        /// </summary>
        public static ExeComServer Instance { get; private set; }

        static ExeComServer()
        {
            Instance = new ExeComServer();
        }

        private ExeComServer()
        {
            _syncRoot = new object();
        }

        /// <summary>
        /// Timer callback, run on a thread-pool thread every five seconds while the server is up.
        /// </summary>
        private static void GarbageCollect(object stateInfo)
        {
            GC.Collect();
        }

        private void PreMessageLoop()
        {
            Guid guidCsaImport = new Guid("B45790F7-257D-4E68-8818-388CD99D8A2A");
            // REGCLS_MULTIPLEUSE lets one factory serve many clients; REGCLS_SUSPENDED keeps it
            // hidden until CoResumeClassObjects, so clients see all four classes at once.
            int retVal = Ole32.CoRegisterClassObject(
                ref guidCsaImport,
                new ComCsaImportClassFactory(),
                Ole32.CLSCTX.CLSCTX_LOCAL_SERVER,
                Ole32.REGCLS.REGCLS_MULTIPLEUSE | Ole32.REGCLS.REGCLS_SUSPENDED,
                ref _cookieCsaImportServer);
            // A failed registration throws before CoResumeClassObjects, so no class is made
            // available.
            if (retVal != 0)
                throw new System.ApplicationException("CoRegisterClassObject failed w/err 0x" + retVal.ToString("X"));

            Guid guidSyvofenImport = new Guid("085BD1C9-52B1-4CA9-BC56-2F6B87F83FD4");
            retVal = Ole32.CoRegisterClassObject(
                ref guidSyvofenImport,
                new ComSyvofenImportClassFactory(),
                Ole32.CLSCTX.CLSCTX_LOCAL_SERVER,
                Ole32.REGCLS.REGCLS_MULTIPLEUSE | Ole32.REGCLS.REGCLS_SUSPENDED,
                ref _cookieSyvofenImportServer);
            if (retVal != 0)
                throw new System.ApplicationException("CoRegisterClassObject failed w/err 0x" + retVal.ToString("X"));


            // Uses ComTickmarkData.ClassId, the same value the factory accepts as riid.
            Guid guidTickmarkData = new Guid(ComTickmarkData.ClassId);
            retVal = Ole32.CoRegisterClassObject(
                ref guidTickmarkData,
                new ComTickmarkDataClassFactory(),
                Ole32.CLSCTX.CLSCTX_LOCAL_SERVER,
                Ole32.REGCLS.REGCLS_MULTIPLEUSE | Ole32.REGCLS.REGCLS_SUSPENDED,
                ref _cookieTickmarkDataServer);
            if (retVal != 0)
                throw new System.ApplicationException("CoRegisterClassObject failed w/err 0x" + retVal.ToString("X"));

            Guid guidAoptxQueries = new Guid("33070903-512C-457F-B4D1-187AD6A50FD7");
            retVal = Ole32.CoRegisterClassObject(
                ref guidAoptxQueries,
                new ComAoptxQueriesClassFactory(),
                Ole32.CLSCTX.CLSCTX_LOCAL_SERVER,
                Ole32.REGCLS.REGCLS_MULTIPLEUSE | Ole32.REGCLS.REGCLS_SUSPENDED,
                ref _cookieAoptxQueriesServer);
            if (retVal != 0)
                throw new System.ApplicationException("CoRegisterClassObject failed w/err 0x" + retVal.ToString("X"));

            retVal = Ole32.CoResumeClassObjects();
            if (retVal != 0)
            {
                // Revoked here because PostMessageLoop is not reached when PreMessageLoop throws.
                RevokeClassObjects();
                throw new System.ApplicationException("CoResumeClassObjects failed w/err 0x" + retVal.ToString("X"));
            }

            // Recorded on the thread that will run GetMessage, so Unlock's WM_QUIT reaches this
            // loop.
            _nMainThreadId = Kernel32.GetCurrentThreadId();
            _nLockCnt = 0;

            // General garbage collection hosted in background thread:
            // Must deal with this in client otherwise we will be forever locked to the .net CRL
            //
            _timer = new Timer(GarbageCollect, null, 5 * 1000, 5 * 1000);
        }

        private void RunMessageLoop()
        {
            User32.MSG msg = new User32.MSG();

            // GetMessage returns false on WM_QUIT, which ends the loop.
            while (User32.GetMessage(ref msg, IntPtr.Zero, 0u, 0u))
            {
                User32.TranslateMessage(ref msg);
                User32.DispatchMessage(ref msg);
            }
        }

        private void PostMessageLoop()
        {
            // Early release COM server resources
            //
            RevokeClassObjects();

            if (_timer != null)
                _timer.Dispose();

            // Waits one second before Run returns and Main exits.
            Thread.Sleep(1000);
        }

        private void RevokeClassObjects()
        {
            // Each cookie is zeroed after revoking, so calling this again skips classes already
            // revoked or never registered.
            if (_cookieCsaImportServer != 0)
            {
                // revoke class object to stop new connections to our server
                //
                Ole32.CoRevokeClassObject(_cookieCsaImportServer);
                _cookieCsaImportServer = 0;
            }

            if (_cookieSyvofenImportServer != 0)
            {
                // revoke class object to stop new connections to our server
                //
                Ole32.CoRevokeClassObject(_cookieSyvofenImportServer);
                _cookieSyvofenImportServer = 0;
            }

            if (_cookieTickmarkDataServer != 0)
            {
                // revoke class object to stop new connections to our server
                //
                Ole32.CoRevokeClassObject(_cookieTickmarkDataServer);
                _cookieTickmarkDataServer = 0;
            }

            if (_cookieAoptxQueriesServer != 0)
            {
                // revoke class object to stop new connections to our server
                //
                Ole32.CoRevokeClassObject(_cookieAoptxQueriesServer);
                _cookieAoptxQueriesServer = 0;
            }
        }

        [Log]
        public void Run()
        {
            lock (_syncRoot)
            {
                // A second call while the server is running returns at once instead of registering
                // the classes again.
                if (_bRunning)
                    return;

                _bRunning = true;
            }

            try
            {
                PreMessageLoop();
                try
                {
                    RunMessageLoop();
                }
                finally
                {
                    PostMessageLoop();
                }
            }
            finally
            {
                // Cleared even when registration fails, so Run can be called again.
                _bRunning = false;
            }
        }

        public int Lock()
        {
            Interlocked.Increment(ref _nLockCnt);
            GaldalinTrace.WriteLineWithContext(4u, _nLockCnt.ToString(), 0);
            return _nLockCnt;
        }

        public int Unlock()
        {
            // Uses the value returned by Decrement, so only the call that takes the count from 1
            // to 0 posts the quit; for example, two Lock calls give 2, then Unlock gives 1 and
            // then 0, which ends the loop.
            int val = Interlocked.Decrement(ref _nLockCnt);
            GaldalinTrace.WriteLineWithContext(4u, _nLockCnt.ToString(), 0);

            // If lock count is zero then post a quit to the run loop
            //
            if (val == 0)
                User32.PostThreadMessage(_nMainThreadId, (int)User32.WindowMessage.WM_QUIT, UIntPtr.Zero, IntPtr.Zero);

            return val;
        }

        public int GetLockCount()
        {
            return _nLockCnt;
        }
    }
}
