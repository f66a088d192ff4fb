/*
 * Pairs a disposable instance with a callback that releases it, so callers dispose the handle
 * rather than the instance. Only code in the same assembly can set the instance and the callback,
 * because both are internal. Dispose runs the callback at most once, guarded by a flag, and later
 * calls only suppress finalization again.
 */
using System;
namespace Galdalin.CommonLibrary.Infrastructure
{
    public class DisposableSingletonHandle<TInterface>: IDisposable where TInterface: IDisposable
    {
        private TInterface _instance;
        public TInterface Instance
        {
            get
            {
                try
                {
                    return _instance;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            internal set
            {
                try
                {
                    _instance = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// May stay null; Dispose then just marks the handle disposed without touching the
        /// instance.
        /// </summary>
        internal Action DisposeInstance;
        bool _disposed = false;
        public void Dispose()
        {
            try
            {
                if (!_disposed)
                {
                    if (null != DisposeInstance)
                    {
                        DisposeInstance();
                    }

                    // The flag is set only after the callback returns, so a throwing callback
                    // leaves it false and a second Dispose will try again.
                    _disposed = true;
                }
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
