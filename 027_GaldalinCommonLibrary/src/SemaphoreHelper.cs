using System;
using System.Threading;
using Galdalin.CommonLibrary.Aspects;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary
{
    [GaldalinAspect]
    [GaldalinException]
    public class SemaphoreHelper
    {
        // Instance objects
        private readonly Semaphore _semaphore;
        /// <summary>
        /// These fields are set to defaults first, so they hold values even if opening fails and
        /// _semaphore stays null.
        /// </summary>
        private readonly string _name;
        private readonly int _maxCount;

        // Public properties
        public string Name
        {
            get { return _name; }
        }

        public int MaxCount
        {
            get { return _maxCount; }
        }

        // Instance methods
        public SemaphoreHelper(string strSemaphoreName, int nMaxCount)
        {
            _name = string.Empty;
            _maxCount = 1;

            // 1) Convert the Semaphore name to a valid string.
            strSemaphoreName = MutexHelper.PurifyMutexName(strSemaphoreName);
            try
            {
                try
                {
                    // First try to open the semaphore.
                    _name = strSemaphoreName;
                    _maxCount = nMaxCount;
                    // An existing semaphore keeps its own maximum. nMaxCount is only recorded, and
                    // it may not match the real limit.
                    _semaphore = Semaphore.OpenExisting(strSemaphoreName);
                }
                catch (WaitHandleCannotBeOpenedException)
                {
                    // ok, First time so create the semaphore.
                    _semaphore = new Semaphore(nMaxCount, nMaxCount, strSemaphoreName);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        public bool WaitOne()
        {
            var l_bRetValue = false;

            try
            {
                if (_semaphore != null)
                {
                    // This does NOT block the caller, which is why we're checking it here.
                    l_bRetValue = _semaphore.WaitOne(0, false);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return l_bRetValue;
        }

        public int Release()
        {
            // Returns the last value... -1 is an invalid semaphore
            var l_nRet = -1;

            try
            {
                // Returns the count from before the release. A null _semaphore throws here, is
                // traced, and leaves -1.
                l_nRet = _semaphore.Release();
            }
            catch (SemaphoreFullException)
            {
                // A full semaphore reports MaxCount, the value recorded by this helper, which may
                // differ from the OS limit.
                l_nRet = MaxCount;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return l_nRet;
        }
    }
}
