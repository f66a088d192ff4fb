/*
 * Runs a caller-supplied action when the object is disposed, optionally running a second action
 * during construction, so a using block pairs setup with teardown. Subclasses use the protected
 * constructor and assign ActionOnDispose themselves.
 */
using System;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary
{
    public class ScopeAction : IDisposable
    {
        private bool _disposed;

        protected Action ActionOnDispose;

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
            actionOnConstruct?.Invoke();
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bIgnored)
        {
            try
            {
                if (_disposed)
                    return;

                ActionOnDispose?.Invoke();

                // The flag is set only after the action returns normally; if the action throws,
                // the exception is swallowed and the flag stays false, so a later Dispose call
                // runs the action again.
                _disposed = true;
            }
            // as recommended for Dispose, don't throw any exceptions
            catch
            {
            }
        }
        #endregion
    }
}
