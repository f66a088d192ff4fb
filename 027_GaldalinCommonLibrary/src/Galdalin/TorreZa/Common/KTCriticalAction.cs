using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Common
{
    /// <summary>
    /// A KTCriticalAction object is constructed to lock out critical
    /// actions from other KT instances.
    /// 
    /// To qualify as a critical action, call the object's constructor,
    /// perform the action(s), then call its Dispose() method.
    /// </summary>
    [BugHandle]
    public class KTCriticalAction : IDisposable
    {
        #region Private Members
        private bool m_bDisposed = false;

        private SemaphoreHelper m_semaphoreCriticalActions = null;
        private SemaphoreHelper m_semaphoreCriticalAction = null;
        #endregion

        /// <summary>
        /// Constructs a KTCriticalAction object, marshaling the starting of
        /// a critical action.
        /// </summary>
        public KTCriticalAction()
        {
            try
            {
                // Every holder waits on this counting semaphore, so its current count tracks how
                // many actions are in flight across processes.
                m_semaphoreCriticalActions = new SemaphoreHelper("TorreZa Critical Actions", int.MaxValue);
                // A single-slot semaphore serialises critical actions across processes that share
                // these names.
                m_semaphoreCriticalAction = new SemaphoreHelper("TorreZa Critical Action", 1);

                // Taken before the counter, so a second instance blocks here until the first
                // instance's Dispose releases it.
                if (m_semaphoreCriticalAction.WaitOne())
                {
                    GaldalinTrace.WriteLine("**** STARTING CRITICAL ACTION");
                }
                m_semaphoreCriticalActions.WaitOne();
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Disposes of a KTCriticalAction object, notifying the end of a
        /// critical action.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Performs the standard and suggested Dispose pattern.
        /// </summary>
        /// <param name="bIgnored">Ignored boolean</param>
        protected virtual void Dispose(bool bIgnored)
        {
            try
            {
                // Repeated Dispose calls do nothing because the flag is set before any release is
                // attempted.
                if (!m_bDisposed)
                {
                    m_bDisposed = true;

                    // Release returns the previous count; once it is within one of the maximum,
                    // this was the last outstanding holder, so the exclusive slot is freed.
                    if (m_semaphoreCriticalActions.Release() >= (m_semaphoreCriticalActions.MaxCount - 1))
                    {
                        m_semaphoreCriticalAction.Release();
                        m_semaphoreCriticalAction = null;
                        GaldalinTrace.WriteLine("**** ENDING CRITICAL ACTION");
                    }
                    m_semaphoreCriticalActions = null;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Marks disposed even on failure so a later call does not release the semaphores a
                // second time.
                m_bDisposed = true;
            }
        }
    }
}
