/*
 * Runs a stored action once, when the object is disposed or, failing that, finalized, and can
 * optionally run another action at construction. The _disposed flag prevents a second run, and any
 * exception from the dispose action is swallowed.
 */
namespace Hotfix.Infrastructure.Helpers
{
    using System;

    public class ScopeAction : IDisposable
    {
        protected Action ActionOnDispose;

        private bool _disposed;

        /// <summary>
        /// Lets subclasses assign ActionOnDispose after their own setup.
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
                actionOnConstruct();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // SuppressFinalize stops the finalizer from calling Dispose(false) after an explicit
            // dispose.
            GC.SuppressFinalize(this);
        }
        
        ~ScopeAction()
        {
            this.Dispose(false);
        }

        protected virtual void Dispose(bool bIgnored)
        {
            if (_disposed)
            {
                return;
            }

            if (ActionOnDispose != null)
            {
                try
                {
                    ActionOnDispose();
                }
                catch
                {
                    // do nothing
                }
            }

            _disposed = true;
        }
    }
}
