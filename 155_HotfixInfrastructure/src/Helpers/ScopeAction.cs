/*
 * Runs a stored action once, when the object is disposed or from the finalizer if Dispose is never
 * called, and swallows any exception the action throws. Subclasses use the protected constructor
 * and set ActionOnDispose themselves.
 */
using System;

namespace Hotfix.Infrastructure.Helpers
{
    public class ScopeAction : IDisposable
    {
        private bool _disposed = false;

        protected Action ActionOnDispose = null;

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
                actionOnConstruct();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is skipped, so the action cannot run again
            // from there.
            GC.SuppressFinalize(this);
        }

        #endregion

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

                // Set even when the action throws, so later calls do nothing.
                _disposed = true;
            }
        }
    }
}
