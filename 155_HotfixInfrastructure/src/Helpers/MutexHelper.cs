/*
 * Probes whether a named system mutex is free by trying to take it without waiting and then
 * releasing it at once, so a check leaves nothing held. Every exception is swallowed, and the
 * answer is returned as a bool.
 */
using System.Threading;

namespace Hotfix.Infrastructure.Helpers
{
    public class MutexHelper
    {
        // Only one instance of Engagement Stub or Admin stub can run
        public const string WmMutexName = @"{7FC705EC-E9E9-4E04-B776-9E3DE0C334A4}";
        public const string AdminMutexName = @"{490D93D1-D1D1-49AF-A020-5ABEFAA27AA7}";

        public static bool IsMutexAvailable(string strNamedMutex)
        {
            // Stays false if constructing the mutex fails; it becomes true only when this call
            // gains ownership, either by creating the mutex or through the zero-timeout wait.
            bool bCreateNew = false;
            Mutex mutex = null;
            try
            {
                try
                {
                    mutex = new Mutex(true, strNamedMutex, out bCreateNew);
                    if (!bCreateNew)
                    {
                        // An existing mutex may still be free; a zero timeout takes it only if
                        // nobody holds it, without blocking.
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
                    // When the previous holder exited without releasing, the attempt is repeated
                    // once with a new handle.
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
                            // Ownership is released straight away, so a successful probe does not
                            // keep other instances out.
                            mutex.ReleaseMutex();
                        }

                    }
                }
            }
            catch
            {
            }
            finally
            {
                try
                {
                    if (mutex != null)
                    {
                        mutex.Close();
                    }
                }
                catch
                {
                }
            }
            return bCreateNew;
        }
    }
}
