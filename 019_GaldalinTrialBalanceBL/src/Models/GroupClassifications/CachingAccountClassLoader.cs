/*
 * Wraps another account class loader and keeps the first result it returns, handing back that same
 * collection until Reset clears it and the next call loads again.
 */
using System;



namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class CachingAccountClassLoader : ILoadAccountClasses, IResetableCache
    {
        private readonly ILoadAccountClasses _inner;
        private AccountClassViewModelCollection _cached;

        public CachingAccountClassLoader(ILoadAccountClasses inner)
        {
            if (inner == null)
                throw new ArgumentNullException("inner");
            _inner = inner;
        }

        public AccountClassViewModelCollection LoadAccountClasses()
        {
            // A null result from the inner loader is not kept, so the next call asks the inner
            // loader again.
            return _cached ?? (_cached = _inner.LoadAccountClasses());
        }

        public void Reset()
        {
            _cached = null;
        }
    }
}
