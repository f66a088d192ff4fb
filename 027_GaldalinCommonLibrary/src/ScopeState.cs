using System;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// A base class to implement "scopes" around more atomic variables. The scope is saved on construct, modified as required
    /// during the user of the scope, and restored on destruct.
    ///
    /// NB! this class implements IDisposable and so is ideal to wrap in a using(...){} block in unit testing.
    /// </summary>
    public abstract class ScopeState<T> : IScopeState<T>, IDisposable
    {
        /// <summary>
        /// Saves a state, applies a scoped state, and applies the saved state again on dispose.
        /// </summary>
        private bool _disposed;

        private T StateToRestoreOnDispose { get; set; }
        private readonly ScopeStateRestoreBehavior _behavior;

        public abstract T DefaultState { get; }
        public abstract T CaptureState();
        public abstract T ApplyState(T state);

        protected ScopeState(ScopeStateRestoreBehavior behavior)
        {
            _behavior = behavior;
        }

        /// <summary>
        /// Uses the subclass's CaptureState or DefaultState, so it must be called once the subclass
        /// fields that these use are set, not from this constructor.
        /// </summary>
        protected T InitializeStateToRestoreOnDispose()
        {
            switch (_behavior)
            {
                case ScopeStateRestoreBehavior.SavedState:
                    return CaptureState();
                case ScopeStateRestoreBehavior.DefaultState:
                    return DefaultState;
                default:
                    throw new System.NotSupportedException($"{_behavior}");
            }
        }

        /// <summary>
        /// The restore state is stored before the scoped state is applied, so it holds the value
        /// from before the change.
        /// </summary>
        protected void Initialize(T stateDuringScope, T stateToRestore)
        {
            StateToRestoreOnDispose = stateToRestore;

            ApplyState(stateDuringScope);
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bIgnored)
        {
            if (_disposed)
                return;

            // Runs once only; an exception from ApplyState propagates and leaves the scope
            // undisposed, so a later Dispose tries again.
            ApplyState(StateToRestoreOnDispose);

            _disposed = true;
        }
        #endregion
    }
}
