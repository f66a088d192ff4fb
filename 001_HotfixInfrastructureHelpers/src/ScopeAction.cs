/*
 * Runs a caller-supplied action when a scope ends. An optional action runs at construction, and
 * the stored dispose action runs once, on Dispose or from the finalizer, with any exception it
 * throws swallowed.
 */
using System;

namespace Hotfix.Infrastructure.Helpers
{
    public class ScopeAction : IDisposable
    {
        #region IDisposable Members and Helpers
        /// <summary>
        /// Set after the dispose action has been attempted, so later calls to Dispose or the
        /// finalizer do nothing.
        /// </summary>
        bool _disposed;

        protected ScopeAction() { } // Derived versions will be responsible for all actions

        public ScopeAction(Action actionOnDispose)
        {
            ActionOnDispose = actionOnDispose;
        }

        public ScopeAction(Action actionOnConstruct, Action actionOnDispose)
        {
            ActionOnDispose = actionOnDispose;
            if (actionOnConstruct != null)
                actionOnConstruct();
        }

        protected Action ActionOnDispose;

        public void Dispose()
        {
            Dispose(true);
            // Skips the finalizer once the action has run.
            GC.SuppressFinalize(this);
        }

        ~ScopeAction()
        {
            Dispose(false);
        }

        /// <summary>
        /// The flag is not read, so both the Dispose and finalizer paths run the same action.
        /// </summary>
        protected virtual void Dispose(bool bIgnored)
        {
            if (_disposed) return;

            if (ActionOnDispose != null)
                try
                {
                    ActionOnDispose();
                }
                catch
                {
                    // Not much to do if Dispose fails
                }

            _disposed = true;
        }
        #endregion // IDisposible Helpers
    }

}
