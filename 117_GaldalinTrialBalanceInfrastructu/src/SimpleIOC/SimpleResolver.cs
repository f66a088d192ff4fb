/*
 * Base for resolvers that produce a TInterface by calling a delegate given at construction.
 * Resolve invokes that delegate on each call, and the subclass's delegate decides whether each
 * call builds a new object or returns a shared one.
 */
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure.SimpleIOC
{
    public abstract class SimpleResolver<TInterface> : ISimpleResolver<TInterface>
    {
        public delegate TInterface DelegateResolve();

        private readonly DelegateResolve _delegateResolve;

        protected SimpleResolver(DelegateResolve delegateResolve)
        {
            // Rejects a null delegate up front, tracing it, so Resolve never invokes null.
            if (delegateResolve == null)
            {
                var ex = new ArgumentNullException("delegateResolve");
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
            _delegateResolve = delegateResolve;
        }


        public TInterface Resolve()
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            return _delegateResolve();
        }
    }
}
