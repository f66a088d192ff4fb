/*
 * Runs an optional action on construction and another on disposal, whether through Dispose or the
 * finalizer; the _disposed flag keeps the disposal action to one run, and exceptions from it are
 * swallowed.
 */
using System;

namespace Galdalin.DevOps.Infrastructure.Helpers
{
    public class ScopeAction : IDisposable
    {
        private bool _disposed;
        protected Action ActionOnDispose;

        /// <summary>
        /// Lets derived classes assign ActionOnDispose later.
        /// </summary>
        protected ScopeAction()
        {
        }

        public ScopeAction(Action actionOnDispose)
        {
            ActionOnDispose = actionOnDispose;
        }

        public ScopeAction(Action actionOnConstruct, Action actionOnDispose)
        {
            ActionOnDispose = actionOnDispose;

            if (actionOnConstruct != null)
            {
                // ActionOnDispose is already set, so if this throws, the finalizer can still run
                // it on the finalizer thread.
                actionOnConstruct();
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        ~ScopeAction()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool bIgnored)
        {
            if (!_disposed)
            {
                if (ActionOnDispose != null)
                {
                    try
                    {
                        ActionOnDispose();
                    }
                    catch
                    {
                    }
                }
                _disposed = true;
            }
        }
    }
}
