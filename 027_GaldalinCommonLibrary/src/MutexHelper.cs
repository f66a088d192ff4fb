// MutexHelper: named by the AWS downloader, SemaphoreHelper, KtMutexHelper (and by other parts); declared nowhere in
// 027. IsMutexAvailable follows the one in 155 (Hotfix.Infrastructure.Helpers.MutexHelper).
using System.Threading;

namespace Galdalin.CommonLibrary
{
    public static class MutexHelper
    {
        /// <summary>
        /// A mutex name may hold a backslash only after a "Global\" or "Local\" prefix: every other backslash
        /// (of a file path put into the name) becomes '_'.
        /// </summary>
        public static string PurifyMutexName(string strName)
        {
            if (string.IsNullOrEmpty(strName))
                return strName;

            string prefix = string.Empty;
            foreach (var p in new[] { @"Global\", @"Local\" })
            {
                if (strName.StartsWith(p, System.StringComparison.OrdinalIgnoreCase))
                {
                    prefix = strName.Substring(0, p.Length);
                    strName = strName.Substring(p.Length);
                    break;
                }
            }

            return prefix + strName.Replace('\\', '_');
        }

        /// <summary>
        /// Takes ownership of the named mutex without waiting; null when another holder owns it.
        /// </summary>
        public static Mutex AcquireMutexImmediately(string strNamedMutex)
        {
            bool bCreatedNew;
            Mutex mutex = new Mutex(true, strNamedMutex, out bCreatedNew);
            if (bCreatedNew)
                return mutex;

            bool bOwned;
            try
            {
                bOwned = mutex.WaitOne(0, false);
            }
            catch (AbandonedMutexException)
            {
                bOwned = true;
            }

            if (bOwned)
                return mutex;

            mutex.Close();
            return null;
        }

        /// <summary>
        /// True only when this call could own the named mutex, meaning no other instance holds it.
        /// Ownership is released before returning.
        /// </summary>
        public static bool IsMutexAvailable(string strNamedMutex)
        {
            bool bCreateNew = false;
            Mutex mutex = null;
            try
            {
                try
                {
                    mutex = new Mutex(true, strNamedMutex, out bCreateNew);
                    if (!bCreateNew)
                    {
                        bCreateNew = mutex.WaitOne(0, false);
                    }
                }
                catch (AbandonedMutexException)
                {
                    if (mutex != null)
                    {
                        mutex.Close();
                        mutex = null;
                    }
                    mutex = new Mutex(true, strNamedMutex, out bCreateNew);
                    if (!bCreateNew)
                    {
                        bCreateNew = mutex.WaitOne(0, false);
                    }
                }
                catch
                {
                }
                finally
                {
                    if (mutex != null)
                    {
                        if (bCreateNew)
                        {
                            mutex.ReleaseMutex();
                        }
                        mutex.Close();
                    }
                }
            }
            catch
            {
            }

            return bCreateNew;
        }
    }
}
