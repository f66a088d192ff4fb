using System;
using System.Threading;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Win32Api;

namespace Galdalin.Engagement.ComServer32
{
    /// <summary>
    /// Single-instance out-of-process COM server, as 002's: registers the class factories, pumps
    /// messages until the lock count falls to zero, then revokes them.
    /// </summary>
    internal sealed class ExeComServer
    {
        private readonly object _syncRoot;
        private bool _bRunning;
        private uint _cookieDsoFileWrapper;
        private uint _cookieZipProviderWrapper;
        private uint _cookieSupportGFXDynalink;
        /// <summary>
        /// Only Lock and Unlock change this, and only through Interlocked. PreMessageLoop sets it
        /// to zero after the class objects are resumed.
        /// </summary>
        private int _nLockCnt;
        private uint _nMainThreadId;
        private Timer _timer;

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
        /// This timer callback runs on a thread-pool thread and ignores its state argument.
        /// </summary>
        private static void GarbageCollect(object stateInfo)
        {
            GC.Collect();
        }

        private void PreMessageLoop()
        {
            // Each factory registers itself suspended; an early failure throws, and Run's finally
            // revokes the ones already registered.
            ComDsoFileWrapperClassFactory.Register(out _cookieDsoFileWrapper);
            ComZipProviderWrapperClassFactory.Register(out _cookieZipProviderWrapper);
            SupportGFXDynalinkClassFactory.Register(out _cookieSupportGFXDynalink);

            int retVal = Ole32.CoResumeClassObjects();
            if (retVal != 0)
            {
                RevokeClassObjects();
                throw new ApplicationException("CoResumeClassObjects failed w/err 0x" + retVal.ToString("X"));
            }

            // Kept so Unlock can post WM_QUIT to this thread, the one running the message loop.
            _nMainThreadId = Kernel32.GetCurrentThreadId();
            _nLockCnt = 0;

            // The first run comes after 5 × 1000 = 5000 ms, then every 5000 ms, until
            // PostMessageLoop disposes the timer.
            _timer = new Timer(GarbageCollect, null, 5 * 1000, 5 * 1000);
        }

        private void RunMessageLoop()
        {
            User32.MSG msg = new User32.MSG();

            // GetMessage returns false when it retrieves WM_QUIT, and that ends the loop. Unlock
            // posts WM_QUIT when the count reaches zero.
            while (User32.GetMessage(ref msg, IntPtr.Zero, 0u, 0u))
            {
                User32.TranslateMessage(ref msg);
                User32.DispatchMessage(ref msg);
            }
        }

        private void PostMessageLoop()
        {
            RevokeClassObjects();

            if (_timer != null)
                _timer.Dispose();

            Thread.Sleep(1000);
        }

        /// <summary>
        /// A zero cookie means the class is not registered. Each cookie is zeroed after its revoke,
        /// so a second call does nothing.
        /// </summary>
        private void RevokeClassObjects()
        {
            if (_cookieDsoFileWrapper != 0)
            {
                Ole32.CoRevokeClassObject(_cookieDsoFileWrapper);
                _cookieDsoFileWrapper = 0;
            }

            if (_cookieZipProviderWrapper != 0)
            {
                Ole32.CoRevokeClassObject(_cookieZipProviderWrapper);
                _cookieZipProviderWrapper = 0;
            }

            if (_cookieSupportGFXDynalink != 0)
            {
                Ole32.CoRevokeClassObject(_cookieSupportGFXDynalink);
                _cookieSupportGFXDynalink = 0;
            }
        }

        /// <summary>
        /// This blocks the calling thread until the message loop ends. The lock guards only the
        /// flag, so a second call made while one is running returns at once.
        /// </summary>
        public void Run()
        {
            lock (_syncRoot)
            {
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
                // The flag is cleared even when registration or the loop throws, so Run can be
                // called again.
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
            // This uses the value returned by the decrement, so each drop to zero is seen by
            // exactly one caller, even when Unlock calls run concurrently.
            int val = Interlocked.Decrement(ref _nLockCnt);
            GaldalinTrace.WriteLineWithContext(4u, _nLockCnt.ToString(), 0);

            // If lock count is zero then post a quit to the run loop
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
