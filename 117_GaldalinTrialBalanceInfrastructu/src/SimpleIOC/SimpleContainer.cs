/*
 * Holds one resolver for TInterface, set by Configure, and hands out instances through it, so
 * Configure must run before Resolve; a later Configure replaces the resolver.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure.SimpleIOC
{
    public class SimpleContainer<TInterface>
    {
        private ISimpleResolver<TInterface> _resolver;

        public void Configure(ISimpleResolver<TInterface> resolver)
        {
            _resolver = resolver;
        }

        public TInterface Resolve()
        {
            // Calling Resolve with no resolver, or after Configure(null), traces the error, shows
            // a message box and then throws InvalidOperationException.
            if (_resolver == null)
            {
                var ex = new InvalidOperationException(string.Format("{0}._resolver is null", GetType().FullName));
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError("Failure in SimpleIOC", ex);
                throw ex;
            }

            // ReSharper disable once AssignNullToNotNullAttribute
            return _resolver.Resolve();
        }
    }
}
