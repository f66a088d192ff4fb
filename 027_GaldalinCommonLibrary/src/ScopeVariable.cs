using System;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Implements IDispose so it's usable within using(){} blocks
    /// </summary>
    /// <example>
    /// using(new ScopeVariable<bool>( () => A.prefStuff.ShowDialogOnAction, (v) => { ShowDialogOnAction = v;},
    ///                                false, ScopeStateRestoreBehavior.DefaultState )) {
    ///     A.WorkFlowable = new AConfiguredInstance { ShowDialogOnAction = value }; // test time configuration
    ///     var result32Bit = ExecGeb( A.WorkFlowable );
    ///     Assert.IsTrue( result32Bit.Succeeded );
    /// }
    /// </example>
    public class ScopeVariable<T> : ScopeState<T>
    {
        private readonly Func<T> _getter;
        private readonly Action<T> _setter;

        /// <summary>
        /// The value in effect during the scope is applied right away; with SavedState the current
        /// value is read first and written back on dispose.
        /// </summary>
        public ScopeVariable(Func<T> getter, Action<T> setter, T valueDuringScope,
            ScopeStateRestoreBehavior behavior = ScopeStateRestoreBehavior.SavedState)
            : base(behavior)
        {
            _getter = getter;
            _setter = setter;

            Initialize(valueDuringScope, InitializeStateToRestoreOnDispose());
        }

        /// <summary>
        /// Restoring to DefaultState sets default(T): false, 0 or null.
        /// </summary>
        public override T DefaultState => default(T);

        [GaldalinLogAspect(Level = GaldalinElapsedTimeLevel.Disabled)]
        public override T CaptureState()
        {
            return _getter();
        }

        [GaldalinLogAspect(Level = GaldalinElapsedTimeLevel.Disabled)]
        public override T ApplyState(T state)
        {
            // The setter is called only when the value actually differs, so unchanged values cause
            // no side effects from the setter.
            var v = _getter();
            if (!Equals(v, state))
            {
                _setter(state);
            }
            return state;
        }
    }
}
